/*
 * Turns this sprite into a line from its own position to pointTo. Each frame the sprite is rotated
 * so its local up axis faces the target, and its height is set from the distance. It is shown only
 * while the target is close.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_LinePointer : MonoBehaviour
{
    public Transform pointTo;
    /// <summary>
    /// Overwritten in Start, so an inspector value does not survive.
    /// </summary>
    public float scaleRatio;
    public bool debugDistance;
    private UIWidget myWidget;
    private UISprite mySprite;
    public GUI_LinePointer()
    {
    }

    public virtual void Start()
    {
        this.myWidget = (UIWidget)this.gameObject.GetComponent(typeof(UIWidget));
        this.mySprite = (UISprite)this.gameObject.GetComponent(typeof(UISprite));
        Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(((Component)this).transform);
        // Converts world distance to widget height units: a world-space bounds height of 0.5 gives
        // a ratio of 200, so a distance of 0.3 later gives height 60.
        this.scaleRatio = 100f / bounds.size.y;
    }

    public virtual void Update()
    {
        Vector3 targetDir = this.pointTo.position - ((Component)this).transform.position;
        ((Component)this).transform.rotation = Quaternion.FromToRotation(Vector3.up, targetDir);
        float distance = (this.pointTo.position - ((Component)this).transform.position).magnitude;
        if (this.debugDistance)
        {
            Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("distance: ", distance), ", height: "), distance * this.scaleRatio));
        }
        // The sprite is visible only within 0.65 world units of the target; the height is still
        // updated when it is hidden.
        if (distance < 0.65f)
        {
            ((Behaviour)this.mySprite).enabled = true;
        }
        else
        {
            ((Behaviour)this.mySprite).enabled = false;
        }
        this.myWidget.height = (int)(distance * this.scaleRatio);
    }

    public virtual void Main()
    {
    }
}
