/*
 * Moves a projectile forward until its flight time runs out, then casts a ray along z through the
 * stored target point and takes 1 hp from the enemy it hits there. Control.Fire sets timer and
 * tar_pos right after spawning it.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class Bullet : MonoBehaviour
{
    public float speed;

    public float timer;

    private int first = 0;

    public Vector3 tar_pos;

    public Bullet() : base()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (first == 0)
        {
            // On the first frame the timer becomes a flight time. The bullet covers speed*10 units
            // per second, so a distance d, stored as d/10, is crossed in d/(10*speed) seconds. For
            // example, d=20 and speed=2 give timer 2, which becomes 1 second.
            timer /=  speed;
            first = 1;
        }
        this.transform.Translate(((Vector3.forward * Time.deltaTime) * speed) * 10);
        timer -=  Time.deltaTime;
        if (timer < 0)
        {
            this.hit();
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void hit()
    {
        RaycastHit rhit = default(RaycastHit);
        // The ray starts 8 units in front of the target along z, runs 100 units along +z and only
        // tests layer 8.
        if (Physics.Raycast(tar_pos - new Vector3(0, 0, 8), new Vector3(0, 0, 1), out rhit, 100, 1 << 8))
        {
            if (rhit.collider.tag == "enemy")
            {
                ((enemy) rhit.collider.gameObject.GetComponent(typeof(enemy))).hp =  ((enemy) rhit.collider.gameObject.GetComponent(typeof(enemy))).hp - 1;
            }
        }
    }
}
