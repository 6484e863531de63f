/*
 * Each frame, an enemy whose hp is at or below 0 adds its points to the player's Control score,
 * updates the respawn counters and the last death position, and destroys itself; otherwise it
 * moves toward the object named "player" at speed units per second until within 1 unit, then takes
 * damage off the player's hp every atk_speed seconds.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class enemy : MonoBehaviour
{
    public int hp;

    public float speed;

    public int damage;

    public int points;

    public float atk_speed;

    private float timer;

    private GameObject player;

    public enemy() : base()
    {
    }

    public virtual void Start()
    {
        player = GameObject.Find("player");
    }

    public virtual void Update()
    {
        Control control = (Control) player.GetComponent(typeof(Control));
        if (hp <= 0)
        {
            control.score = control.score + points;
            Respawn respawn = (Respawn) GameObject.Find("respawn").GetComponent(typeof(Respawn));
            respawn.killed++;
            respawn.pos_die = this.transform.position;
            respawn.now_enemys--;
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else if (Vector3.Distance(this.transform.position, player.transform.position) > 1)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, player.transform.position, speed * Time.deltaTime);
        }
        else
        {
            // The timer starts at 0, so the first hit comes on the first frame in reach.
            timer = timer - Time.deltaTime;
            if (timer < 0)
            {
                control.hp = control.hp - damage;
                timer = atk_speed;
            }
        }
    }
}
