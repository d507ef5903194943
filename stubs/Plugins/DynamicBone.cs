// Stand-in for the Dynamic Bone physics component: it holds the settings the game gives it, and
// SetupParticles records the bone chain under m_Root (its own transform when unset), leaving out
// m_Exclusions and everything below them. No physics is simulated.
using System.Collections.Generic;
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
    public Transform m_Root;
    public float m_Stiffness = 0.1f;
    public Vector3 m_Gravity;
    public List<Transform> m_Exclusions = new List<Transform>();
    public readonly List<Transform> Particles = new List<Transform>();

    public void SetupParticles()
    {
        Particles.Clear();
        Add(m_Root != null ? m_Root : transform);
    }

    void Add(Transform t)
    {
        if (m_Exclusions.Contains(t)) return;
        Particles.Add(t);
        foreach (Transform child in t) Add(child);
    }
}
