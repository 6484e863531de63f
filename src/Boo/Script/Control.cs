/*
 * Runs the player: it aims at the mouse, fires bullets in timed bursts, picks up bonus items and
 * handles on-screen buttons that the same mouse ray hits. It also tracks hp and score and moves
 * the pause, lose and win objects by their y position. Each frame Update reads the fields pause,
 * pick, fire, rage and count_fire and calls Shoot, Fire and PickUp, which change those same
 * fields. Win and ChooseLevel use PlayerPrefs keys to unlock levels and to set the next level's
 * score target. Main must fill the cached object fields before Update runs, or those lookups fail.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class Control : MonoBehaviour
{
    public GameObject player_sprite;

    /// <summary>
    /// Aim point that Shoot moves to the clicked spot. Releasing the mouse parks it at x 999.
    /// </summary>
    private GameObject target;

    private Animator animator;

    private RaycastHit hit;

    private GUIText hp_t;

    private GUIText score_t;

    /// <summary>
    /// Set when a press picks up an item, so holding that press does not keep shooting. Releasing
    /// the button clears it.
    /// </summary>
    private bool pick = false;

    public GameObject bullet;

    /// <summary>
    /// 1 while the button is held and no item was picked, otherwise 0. Fire only shoots while it is
    /// above 0.
    /// </summary>
    private int fire;

    /// <summary>
    /// Seconds left before Fire may shoot again. It keeps counting down even when not firing.
    /// </summary>
    private float reload;

    /// <summary>
    /// Shots left in the current burst. When it reaches 0 it is refilled from count_bullet, or set
    /// to 6 during rage.
    /// </summary>
    private int count_fire;

    /// <summary>
    /// Seconds of rage left. While it is above 0, each refilled burst has 6 shots.
    /// </summary>
    private float rage = 0;

    public int hp;

    public int score;

    public int max_score;

    /// <summary>
    /// 0 while playing, 1 while paused or dead. The pause button flips it with 1 - pause.
    /// </summary>
    private int pause;

    private GameObject paus;

    private GameObject lose;

    private GameObject winner;

    /// <summary>
    /// Seconds since death. It stays 0 until the first death frame, which is how the lose sound
    /// plays only once.
    /// </summary>
    private float tm;

    /// <summary>
    /// Wait after a burst ends. delay_shots below is the gap between shots inside a burst.
    /// </summary>
    public float atk_speed;

    public float delay_shots;

    public int count_bullet;

    public GameObject white_fon;

    public Control() : base()
    {
    }

    public virtual void Start()
    {
        count_fire = count_bullet;
        hp = 100;
        // Score target for the level, written earlier by ChooseLevel.
        max_score = PlayerPrefs.GetInt("CurScore");
    }

    public virtual void Update()
    {
        // Runs on every frame while hp is at or below 0. It clamps hp, stops play and, 4 seconds
        // after death, moves the lose object to y 0 and _GUI to y 300, the same positions Win
        // uses.
        if (hp <= 0)
        {
            hp =  0;
            pause =  1;
            animator.Play("death");
            ((flasher) player_sprite.GetComponent(typeof(flasher))).on =  true;
            if (tm == 0)
            {
                lose.audio.Play();
            }
            tm =  tm + Time.deltaTime;
            if (tm > 4)
            {
                Vector3 lose_pos = lose.transform.position;
                lose_pos.y =  0;
                lose.transform.position =  lose_pos;
                Vector3 guipos = GameObject.Find("_GUI").transform.position;
                guipos.y =  300;
                GameObject.Find("_GUI").transform.position =  guipos;
            }
        }
        this.hp_t.text =  RuntimeServices.op_Addition(string.Empty, hp);
        // While playing, the paus object is kept at y 200. While paused and alive, the else branch
        // puts it at y 0.
        if (pause == 0)
        {
            Vector3 pausp = paus.transform.position;
            pausp.y =  200;
            paus.transform.position =  pausp;
            this.score_t.text =  RuntimeServices.op_Addition(RuntimeServices.op_Addition(score, " / "), max_score);
            // Win is called on every frame once the target is reached, because pause stays 0. Win
            // sets hp to 999 so the death branch cannot run.
            if (score >= max_score)
            {
                Win();
            }
            if (rage > 0)
            {
                rage =  rage - Time.deltaTime;
            }
            // Holding the button aims again every frame, unless this press already picked up an
            // item.
            if (Input.GetMouseButton(0))
            {
                if (!pick)
                {
                    Shoot();
                    fire =  1;
                }
            }
            else
            {
                fire =  0;
                Vector3 targp = target.transform.position;
                targp.x =  999;
                target.transform.position =  targp;
                pick =  false;
            }
            // Called every frame so the reload countdown keeps running between bursts.
            Fire();
        }
        else if (hp > 0)
        {
            Vector3 pausp = paus.transform.position;
            pausp.y =  0;
            paus.transform.position =  pausp;
        }
        // Runs even while paused or dead, so the buttons still work. Because it runs after the
        // shooting branch, the press that picks an item has already aimed and may have fired; pick
        // only blocks shooting on later frames.
        if (Input.GetMouseButtonDown(0))
        {
            PickUp();
        }
    }

    public virtual void Shoot()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only colliders within 100 units move the aim. The target is raised 1.3 on y and put at z
        // 0, and LookAt turns the player so the bullets that Fire spawns with this rotation head
        // toward it.
        if (Physics.Raycast(ray, out hit, 100))
        {
            target.transform.position =  new Vector3(hit.point.x, hit.point.y + 1.3F, 0);
            this.transform.LookAt(target.transform);
        }
    }

    public virtual void Fire()
    {
        reload =  reload - Time.deltaTime;
        if (fire > 0 && reload < 0)
        {
            animator.Play("shoot");
            // The bullet starts 1.2 units ahead of the player and is flattened onto z 0. It gets
            // the target point and distance/10 as its timer, which Bullet turns into a flight time
            // using its speed.
            GameObject bulleto = (GameObject) UnityEngine.Object.Instantiate(bullet, this.transform.position, this.transform.rotation);
            bulleto.transform.Translate(Vector3.forward * 1.2F);
            float buldist;
            Vector3 bulp = bulleto.transform.position;
            bulp.z =  0;
            bulleto.transform.position =  bulp;
            ((Bullet) bulleto.GetComponent(typeof(Bullet))).tar_pos = target.transform.position;
            buldist = Vector3.Distance(bulleto.transform.position, target.transform.position);
            ((Bullet) bulleto.GetComponent(typeof(Bullet))).timer = buldist / 10;
            // Burst timing. For example, count_bullet 3, delay_shots 0.1 and atk_speed 1 give
            // shots about 0.1 seconds apart, then a 1-second wait before the next burst.
            count_fire--;
            Camera.main.audio.Play();
            if (count_fire > 0)
            {
                reload = delay_shots;
            }
            else
            {
                reload = atk_speed;
                count_fire = count_bullet;
                if (rage > 0)
                {
                    count_fire = 6;
                }
            }
        }
    }

    public virtual void PickUp()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = default(RaycastHit);
        if (Physics.Raycast(ray, out hit, 100))
        {
            // Spawned bonuses carry Unity's "(Clone)" suffix, so names are matched with it. Any
            // tagged item is destroyed and sets pick, even one whose name matches none of the
            // three.
            if (hit.collider.tag == "items")
            {
                if (hit.collider.name == "healthpack(Clone)")
                {
                    HealthPack();
                }
                if (hit.collider.name == "bomb(Clone)")
                {
                    Bomb();
                }
                if (hit.collider.name == "rage(Clone)")
                {
                    Rage();
                }
                UnityEngine.Object.Destroy(hit.collider.gameObject);
                pick = true;
            }
            // Every collider hit, item or not, is also checked as a button name.
            gui_buttons(hit.collider.name);
        }
    }

    public virtual void HealthPack()
    {
        // Refills hp to 100 only while alive.
        if (hp > 0)
        {
            hp = 100;
            this.audio.Play();
        }
    }

    public virtual void Bomb()
    {
        // Spawns white_fon at z -8. Then each object tagged enemy has its hp set to -10.
        UnityEngine.Object.Instantiate(white_fon, new Vector3(0, 0, -8), white_fon.transform.rotation);
        GameObject[] objs = GameObject.FindGameObjectsWithTag("enemy");
        int k = objs.Length;
        Debug.Log(objs.Length);
        for (int i = 0; (i < k); i++) 
        {
            ((enemy) objs[i].GetComponent(typeof(enemy))).hp = -10;
        }
        target.audio.Play();
    }

    public virtual void Rage()
    {
        // Refills the current burst to 6 shots and starts 15 seconds of rage.
        count_fire = 6;
        rage = 15;
        this.audio.Play();
    }

    public virtual void gui_buttons(string n)
    {
        if (n == "b_pause" && hp > 0)
        {
            // With timeScale at 0 or 1, this switches it between the two. It works only while
            // alive, so a dead player cannot unpause.
            Time.timeScale =  1 - Time.timeScale;
            pause =  1 - pause;
            paus.audio.Play();
        }
        if (n == "b_home")
        {
            // Resets timeScale because the pause button may have left it at 0.
            Time.timeScale =  1;
            Application.LoadLevel("main_menu");
            paus.audio.Play();
        }
        if (n == "b_restart")
        {
            paus.audio.Play();
            Application.LoadLevel(Application.loadedLevel);
        }
        if (n == "b_music")
        {
            // Switches the global volume between 0 and 1.
            AudioListener.volume =  1 - AudioListener.volume;
            paus.audio.Play();
        }
        if (n == "b_score")
        {
            // Puts the score one point below the target, so the next point starts Win.
            score = max_score - 1;
            paus.audio.Play();
            this.score_t.text =  RuntimeServices.op_Addition(RuntimeServices.op_Addition(score, " / "), max_score);
        }
        if (n == "b_reset")
        {
            // Clears the unlocked-level progress and returns to the menu.
            PlayerPrefs.SetInt("levelcomplete", 0);
            Time.timeScale =  1;
            Application.LoadLevel("main_menu");
        }
        if (n == "b_next")
        {
            paus.audio.Play();
            // Goes to the level after the one stored in CurLevel.
            ChooseLevel(PlayerPrefs.GetInt("CurLevel"));
        }
    }

    public virtual void Win()
    {
        hp =  999;
        // The sound plays only on the first call. That call moves _GUI to y 300, and Win keeps
        // running on later frames.
        if (GameObject.Find("_GUI").transform.position.y != 300)
        {
            winner.audio.Play();
            Camera.main.audio.volume =  0;
        }
        score = max_score;
        // levelcomplete holds the highest unlocked level, so it is only ever raised.
        if (PlayerPrefs.GetInt("CurLevel") + 1 > PlayerPrefs.GetInt("levelcomplete"))
        {
            PlayerPrefs.SetInt("levelcomplete", PlayerPrefs.GetInt("CurLevel") + 1);
        }
        Vector3 winp = winner.transform.position;
        winp.y =  0;
        winner.transform.position =  winp;
        // After level 24 the win object is moved back to y 300 and the the_end object is moved to
        // y 0.
        if (PlayerPrefs.GetInt("CurLevel") > 23)
        {
            Vector3 win1pos = winner.transform.position;
            win1pos.y =  300;
            winner.transform.position =  win1pos;
            Vector3 the_end_pos = GameObject.Find("the_end").transform.position;
            the_end_pos.y =  0;
            GameObject.Find("the_end").transform.position =  the_end_pos;
        }
        Vector3 guipos = GameObject.Find("_GUI").transform.position;
        guipos.y =  300;
        GameObject.Find("_GUI").transform.position =  guipos;
    }

    public virtual void ChooseLevel(int level)
    {
        // Levels 1 to 12 belong to stage 1 and levels 13 to 24 to stage 2. The next level goes
        // ahead only if it is at or below levelcomplete.
        int nextlevel = level;
        nextlevel++;
        if (nextlevel > 12)
        {
            PlayerPrefs.SetInt("CurStage", 2);
        }
        if (nextlevel <= PlayerPrefs.GetInt("levelcomplete"))
        {
            if (PlayerPrefs.GetInt("CurStage") == 2)
            {
                // Turns a stage-2 level into its place within the stage. For example, level 12
                // gives next level 13 and sets CurStage to 2; if levelcomplete is at least 13 this
                // becomes 1, which sets CurScore 20000 and CurLevel 13.
                nextlevel -= 12;
            }
            if (nextlevel == 1)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 1000);
                    PlayerPrefs.SetInt("CurLevel", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 20000);
                    PlayerPrefs.SetInt("CurLevel", 13);
                }
            }
            if (nextlevel == 2)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 1500);
                    PlayerPrefs.SetInt("CurLevel", 2);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 25000);
                    PlayerPrefs.SetInt("CurLevel", 14);
                }
            }
            if (nextlevel == 3)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 2000);
                    PlayerPrefs.SetInt("CurLevel", 3);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 30000);
                    PlayerPrefs.SetInt("CurLevel", 15);
                }
            }
            if (nextlevel == 4)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 2500);
                    PlayerPrefs.SetInt("CurLevel", 4);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 35000);
                    PlayerPrefs.SetInt("CurLevel", 16);
                }
            }
            if (nextlevel == 5)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 3000);
                    PlayerPrefs.SetInt("CurLevel", 5);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 40000);
                    PlayerPrefs.SetInt("CurLevel", 17);
                }
            }
            if (nextlevel == 6)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 5000);
                    PlayerPrefs.SetInt("CurLevel", 6);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 45000);
                    PlayerPrefs.SetInt("CurLevel", 18);
                }
            }
            if (nextlevel == 7)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 6000);
                    PlayerPrefs.SetInt("CurLevel", 7);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 50000);
                    PlayerPrefs.SetInt("CurLevel", 19);
                }
            }
            if (nextlevel == 8)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 7500);
                    PlayerPrefs.SetInt("CurLevel", 8);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 55000);
                    PlayerPrefs.SetInt("CurLevel", 20);
                }
            }
            if (nextlevel == 9)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 9000);
                    PlayerPrefs.SetInt("CurLevel", 9);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 65000);
                    PlayerPrefs.SetInt("CurLevel", 21);
                }
            }
            if (nextlevel == 10)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 11000);
                    PlayerPrefs.SetInt("CurLevel", 10);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 75000);
                    PlayerPrefs.SetInt("CurLevel", 22);
                }
            }
            if (nextlevel == 11)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 14000);
                    PlayerPrefs.SetInt("CurLevel", 11);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 85000);
                    PlayerPrefs.SetInt("CurLevel", 23);
                }
            }
            if (nextlevel == 12)
            {
                if (PlayerPrefs.GetInt("CurStage") == 1)
                {
                    PlayerPrefs.SetInt("CurScore", 18000);
                    PlayerPrefs.SetInt("CurLevel", 12);
                }
                else
                {
                    PlayerPrefs.SetInt("CurScore", 99999);
                    PlayerPrefs.SetInt("CurLevel", 24);
                }
            }
            // Every level loads the same scene, "1", and reads its settings from CurLevel,
            // CurScore and CurStage. For level 24, next level 25 becomes 13, which matches no
            // branch, so those keys stay as they were.
            Application.LoadLevel("1");
        }
    }

    public virtual void Main()
    {
        // Caches scene objects by name. Update, Shoot, Fire and the button handlers use these
        // fields directly.
        target = GameObject.Find("target");
        animator = (Animator) player_sprite.GetComponent("Animator");
        hp_t = GameObject.Find("hp_t").guiText;
        score_t = GameObject.Find("score_t").guiText;
        paus = GameObject.Find("paus");
        lose = GameObject.Find("lose");
        winner = GameObject.Find("win");
    }
}
