/*
 * A MonoBehaviour whose Start and Update do nothing.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class levelunlock : MonoBehaviour
{
    public levelunlock() : base()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
