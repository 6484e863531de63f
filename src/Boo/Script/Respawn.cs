/*
 * Spawns enemies on a timer at random points on the top, left or right edge, up to max_enemys,
 * picking from one to three prefabs. It watches the public killed count and drops each of three
 * bonus prefabs at pos_die every few kills. Start reads the stage and level from PlayerPrefs to
 * set the bonus counters, enemy variety, cap and background.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class Respawn : MonoBehaviour
{
    public GameObject enemy1;

    public GameObject enemy2;

    public GameObject enemy3;

    public float speed;

    public int enemys;

    public int max_enemys;

    /// <summary>
    /// Starts at 0, so the first spawn happens on the first frame.
    /// </summary>
    private float timer;

    private int choose;

    private Vector3 pos;

    private GameObject enemy;

    /// <summary>
    /// Only incremented in this class, once per spawn.
    /// </summary>
    public int now_enemys = 0;

    public Vector3 pos_die;

    public int killed;

    private int old_killed;

    public GameObject bonus1;

    public GameObject bonus2;

    public GameObject bonus3;

    /// <summary>
    /// Kills left before each bonus drops.
    /// </summary>
    private int b1;

    private int b2;

    private int b3;

    public Respawn() : base()
    {
    }

    public virtual void Start()
    {
        Time.timeScale =  1;
        old_killed = killed;
        b1 = 15;
        b2 = 20;
        b3 = 25;
        // Stage 2 starts the counters at 18, 25 and 15. Every refill afterwards uses 15, 20 and
        // 25.
        if (PlayerPrefs.GetInt("CurStage") == 2)
        {
            b3 = 15;
        }
        if (PlayerPrefs.GetInt("CurStage") == 2)
        {
            b1 = 18;
        }
        if (PlayerPrefs.GetInt("CurStage") == 2)
        {
            b2 = 25;
        }
        LevelSettings();
    }

    public virtual void Update()
    {
        timer =  timer - Time.deltaTime;
        if (timer < 0 && now_enemys < max_enemys)
        {
            select_side();
            select_enemy();
            spawn();
            timer = speed;
        }
        // Each frame where killed has gone up counts as one kill step, however much it rose.
        if (old_killed < killed)
        {
            old_killed = killed;
            b1--;
            b2--;
            b3--;
            if (b1 < 1)
            {
                b1 = 15;
                UnityEngine.Object.Instantiate(bonus1, pos_die, bonus1.transform.rotation);
            }
            if (b2 < 1)
            {
                b2 = 20;
                UnityEngine.Object.Instantiate(bonus2, pos_die, bonus2.transform.rotation);
            }
            if (b3 < 1)
            {
                b3 = 25;
                UnityEngine.Object.Instantiate(bonus3, pos_die, bonus2.transform.rotation);
            }
        }
    }

    public virtual void select_side()
    {
        // The integer Range excludes its upper bound, so this is 1 to 3: the top edge at y 5.5,
        // the left edge at x -9 or the right edge at x 9.
        choose = UnityEngine.Random.Range(1, 4);
        if (choose == 1)
        {
            pos =  new Vector3(UnityEngine.Random.Range(-8.9F, 9.1F), 5.5F, 0);
        }
        if (choose == 2)
        {
            pos =  new Vector3(-9, UnityEngine.Random.Range(-1.9F, 5.5F), 0);
        }
        if (choose == 3)
        {
            pos =  new Vector3(9, UnityEngine.Random.Range(-1.9F, 5.5F), 0);
        }
    }

    public virtual void select_enemy()
    {
        // Gives 1 to enemys. With enemys 2, enemy3 is never chosen.
        choose = UnityEngine.Random.Range(1, enemys + 1);
        if (choose == 1)
        {
            enemy =  enemy1;
        }
        if (choose == 2)
        {
            enemy =  enemy2;
        }
        if (choose == 3)
        {
            enemy =  enemy3;
        }
    }

    public virtual void spawn()
    {
        UnityEngine.Object.Instantiate(enemy, pos, this.transform.rotation);
        now_enemys++;
    }

    public virtual void LevelSettings()
    {
        int level = PlayerPrefs.GetInt("CurLevel");
        if (level < 13)
        {
            enemys =  2;
        }
        else
        {
            enemys =  3;
        }
        // For example, level 5 allows 9 enemies. Then the background for the other stage is
        // destroyed.
        max_enemys = level + 4;
        if (PlayerPrefs.GetInt("CurStage") == 2)
        {
            UnityEngine.Object.Destroy(GameObject.Find("bg1").gameObject);
        }
        else
        {
            UnityEngine.Object.Destroy(GameObject.Find("bg2").gameObject);
        }
    }
}
