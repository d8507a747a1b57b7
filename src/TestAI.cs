/*
 * Holds scene references to a path node, an end point, a monster and the player; its Awake and
 * Update do nothing.
 */
using UnityEngine;

public class TestAI : MonoBehaviour
{
    public PathNode node;
    public Transform end;
    public MonsterAIA monsterAI;

    public Transform player;

    private void Awake()
    {
    }

    private void Update()
    {
    }
}
