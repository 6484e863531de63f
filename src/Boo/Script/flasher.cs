/*
 * While on, flips the SpriteRenderer's enabled flag each time more than 0.1 s has built up, so the
 * sprite blinks; turning on off leaves the sprite as it was.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class flasher : MonoBehaviour
{
    public bool on;

    private float timer;

    public flasher() : base()
    {
    }

    public virtual void Update()
    {
        if (on)
        {
            timer = timer + Time.deltaTime;
            if (timer > 0.1F)
            {
                SpriteRenderer sprite = (SpriteRenderer) this.GetComponent(typeof(SpriteRenderer));
                sprite.enabled = !sprite.enabled;
                timer = 0;
            }
        }
    }
}
