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
        bool left = true;
        float size = (((float)(Screen.width)) / (((float)(Screen.height)))) * 4.4F;
        if (allign_right == left)
        {
            float rsze;
            Vector3 rightsp = this.transform.localPosition;
            rightsp.x =  rsze =  size;
            this.transform.localPosition =  rightsp;
        }
        else
        {
            float lsz;
            Vector3 leftsp = this.transform.localPosition;
            leftsp.x =  lsz =  -size;
            this.transform.localPosition =  leftsp;
        }
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Update()
    {
    }
}
