/*
 * A stationary blocker monster that closes a set of monster paths while it lives and reopens them
 * when it dies, with a two-part health bar that turns toward the camera for a short time after
 * each hit. Start closes the paths through MonsterManager, records the spawn time and calls Init,
 * which caches full health and the bar's full scale. HurtHandle rescales the bar and arms a
 * countdown that Update uses to show, orient and then hide it. DiePosture swaps the idle model for
 * the explosion model, plays the sound and effects, reports how long the monster lived, and
 * reopens the paths. AOE stays subscribed to MonsterManager.monsterDelegate only while the object
 * is enabled.
 */
using UnityEngine;
using System.Collections;

public class MonsterCancer : GroundLife
{
    public GameObject idleObject;
    public GameObject boomObject;
    /// <summary>
    /// Indices passed to MonsterManager.SetPathOpen: closed in Start and SetPath, reopened in
    /// DiePosture.
    /// </summary>
    public int[] pathIndex;

    Animation mAnim;

    /// <summary>
    /// Update and HurtHandle index elements 0 and 1 directly, so at least two are needed; element 0
    /// is the scaled fill and element 1 is the fixed far end of the bar.
    /// </summary>
    public GameObject[] cancerBlood;

    public Transform top;

    public string e_die = string.Empty;

    public string e_CSM = string.Empty;

    public string a_destory = "Z1_bug_01";

    public float cancerShowTime = 2f;

    /// <summary>
    /// Seconds left to show the bar; Update does nothing while this is zero or below.
    /// </summary>
    float currentShowTime;

    /// <summary>
    /// Set by a hit so the next Update activates every bar part once, not on every frame.
    /// </summary>
    bool isShow;

    /// <summary>
    /// Element 0's full-health local scale, captured in Init; each hit derives the current scale
    /// from it.
    /// </summary>
    Vector3 scale;

    float startTime;

    /// <summary>
    /// Health at Init, used as the denominator of the bar ratio.
    /// </summary>
    float maxBlood;

    // Use this for initialization
    void Start()
    {
        if (MonsterManager.INSTANTIATE != null)
        {
            Debug.Log("Here is work !!!Init the path open level!!!");
            for (int i = 0; i < pathIndex.Length; i++)
            {
                MonsterManager.INSTANTIATE.SetPathOpen(pathIndex[i], false, false);
            }
        }

        startTime = Time.time;

        Init();
    }

    void Init() {
        maxBlood = health;
        // Init must run before any hit, because HurtHandle scales from maxBlood and scale.
        scale = cancerBlood[0].transform.localScale;

        idleObject.SetActive(true);
        boomObject.SetActive(false);
        mAnim = idleObject.GetComponent<Animation>();
        mAnim.Play("idle");
    }

    public virtual void OnDisable()
    {
        MonsterManager.monsterDelegate -= AOE;
    }

    void OnEnable()
    {
        MonsterManager.monsterDelegate += AOE;
    }

    // Update is called once per frame
    void Update() {
        if (currentShowTime > 0) {
            currentShowTime -= Time.deltaTime;

            cancerBlood[0].transform.LookAt(Camera.main.transform.position);
            cancerBlood[1].transform.LookAt(Camera.main.transform.position);

            // Keeps only the x tilt from LookAt and pins y to 0 and z to 90, so the bar turns
            // toward the camera around one axis.
            cancerBlood[0].transform.eulerAngles = new Vector3(cancerBlood[0].transform.eulerAngles.x, 0, 90f);
            cancerBlood[1].transform.eulerAngles = new Vector3(cancerBlood[1].transform.eulerAngles.x, 0, 90f);

            // Places the fill along the line from top toward element 1 at the fill's scale ratio;
            // at half health the ratio is 0.5, so the fill sits halfway between them.
            cancerBlood[0].transform.position = top.transform.position - (top.transform.position - cancerBlood[1].transform.position)
                                                 * (cancerBlood[0].transform.localScale.y / scale.y);

            if (isShow) {
                isShow = false;
                for (int i = 0; i < cancerBlood.Length; i++) {
                    cancerBlood[i].SetActive(true);
                }
            }

            // Runs on the frame the countdown first drops below zero, which hides the bar.
            if (currentShowTime < 0) {
                for (int i = 0; i < cancerBlood.Length; i++) {
                    cancerBlood[i].SetActive(false);
                }
            }
        }
    }

    public override void HurtHandle(Hashtable param)
    {
        base.HurtHandle(param);

        Vector3 barScale = scale;
        // Example: maxBlood 200 and health 50 scale the y size by 0.25.
        barScale.y *= (health / maxBlood);
        cancerBlood[0].transform.localScale = barScale;
        currentShowTime = cancerShowTime;
        isShow = true;

        // On the killing hit, the timer and the show flag just set are undone so Update cannot
        // bring the bar back.
        if(isDie)
        {
            currentShowTime = 0;
            isShow = false;

            for (int i = 0; i < cancerBlood.Length; i++)
            {
                cancerBlood[i].SetActive(false);
            }
        }
    }

    public override void DiePosture()
    {
        base.DiePosture();
        idleObject.SetActive(false);
        boomObject.SetActive(true);
        mAnim = boomObject.GetComponent<Animation>();
        mAnim.Play("boom");
        gameObject.GetComponent<Collider>().enabled = false;

        if (a_destory != string.Empty)
        {
            AudioManager.PlaySoundName(a_destory);
        }

        if(e_die != string.Empty)
        {
            Instantiate(UnityEngine.Resources.Load("Prefabs_Effect/Effect_Other/"+e_die), gameObject.GetComponent<Transform>().position, Quaternion.identity);
        }

        // The key is joined as text; BigLevel 3 and SmallLevel 7 give "50" + "2" + "000" + "7" =
        // "5020007".
        string key = "50" + ( GameData.GetInt("BigLevel") - 1) + "000" + GameData.GetInt("SmallLevel");
        // Lifetime runs from Start to death.
        taskInterface.CancerDieTask(Time.time - startTime, key);

        if (e_CSM != string.Empty) {
            StartCoroutine(CSMLater(1f));
        }

        // The statistic is added only when MonsterManager exists, once per death no matter how
        // many paths open.
        if (MonsterManager.INSTANTIATE != null)
        {
            for (int i = 0; i < pathIndex.Length; i++)
            {
                MonsterManager.INSTANTIATE.SetPathOpen(pathIndex[i], true, true);
            }
            // Counted once per destroyed blocker, however many paths it held.
            GameManager.INSTANCE.AddStatistics(StatisticsType.Cancer, 1);
        }
    }

    /// <summary>
    /// Repeats the closing loop from Start for callers that need to close the paths again.
    /// </summary>
    public void SetPath() {
        if (MonsterManager.INSTANTIATE != null)
        {
            for (int i = 0; i < pathIndex.Length; i++)
            {
                MonsterManager.INSTANTIATE.SetPathOpen(pathIndex[i], false, false);
            }
        }
    }

    /// <summary>
    /// Coroutines stop when their GameObject is deactivated or destroyed, so the delayed effect
    /// only appears if the object is still active after the wait.
    /// </summary>
    IEnumerator CSMLater(float _waitTime) {
        yield return new WaitForSeconds(_waitTime);

        Instantiate(UnityEngine.Resources.Load("Prefabs_Effect/Effect_Other/" + e_CSM), gameObject.GetComponent<Transform>().position, Quaternion.identity);
    }
}
