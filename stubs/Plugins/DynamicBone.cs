// Stand-in for the Dynamic Bone physics component: it holds the settings the game gives it. No
// physics is simulated, so SetupParticles has no particles to build.
using System.Collections.Generic;
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
    public float m_Stiffness;
    public Vector3 m_Gravity;
    public List<Transform> m_Exclusions = new List<Transform>();

    public void SetupParticles() { }
}
