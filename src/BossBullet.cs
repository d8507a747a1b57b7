/*
 * A boss projectile that flies along moveDir for survivalTime seconds. It counts as a hit once it
 * is within the player's ObjectProperties radius of MonsterManager.PlayerPosition. On a hit it
 * spawns the named effect, applies hashData to the player if the table has entries, and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class BossBullet : MonoBehaviour
{
    public Vector3 moveDir;
    public float survivalTime;
    public float moveSpeed;
    private Transform mTran;
    [HideInInspector]
    public PlayerAI player;
    private float playerRadius;
    public string e_bulletEffet ="MidBoss06_zha";
    public Hashtable hashData = new Hashtable();

    // Use this for initialization
    void Start()
    {
        mTran = transform;
        // player must be assigned before Start runs, or this lookup fails.
        playerRadius = player.GetComponent<ObjectProperties>().radius;
    }

    // Update is called once per frame
    void Update()
    {
        if (survivalTime > 0.0f)
        {
            survivalTime -= Time.deltaTime;
            mTran.position += moveDir * moveSpeed * Time.deltaTime; 
            // Distance is measured to the shared player position, not to the player field's own
            // transform.
            if (Vector3.Distance(mTran.position, MonsterManager.PlayerPosition) <= playerRadius)
            {
                Instantiate(Resources.Load("Prefabs_Skill/" + e_bulletEffet), mTran.position, Quaternion.identity);
                // An empty table skips the damage call; the hit effect still plays.
                if (hashData.Count > 0)
                {
                    player.HurtHandle(hashData);
                }
                Destroy(gameObject);
            }
            if (survivalTime <= 0.0f)
            {
                Destroy(gameObject);
            }
        }
    }
}
