/*
 * Places a button at the left or right screen edge in local x, scaled by the aspect ratio, on its
 * first OnGUI call, then removes this component.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class buttons_allign_side : MonoBehaviour
{
    public bool allign_right;

    public buttons_allign_side() : base()
    {
    }

    public virtual void OnGUI()
    {
        // For 16:9, 1.778 * 4.4 gives about 7.82.
        float size = (float)Screen.width / Screen.height * 4.4F;
        if (allign_right)
        {
            Vector3 rightsp = this.transform.localPosition;
            rightsp.x =  size;
            this.transform.localPosition =  rightsp;
        }
        else
        {
            Vector3 leftsp = this.transform.localPosition;
            leftsp.x =  -size;
            this.transform.localPosition =  leftsp;
        }
        // Destroying the component makes the placement run only once.
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Update()
    {
    }
}
