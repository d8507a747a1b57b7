/*
 * Uses MonsterAIA's behaviour unchanged, adding nothing of its own.
 */
using UnityEngine;

public class MonsterMidBoss : MonsterAIA {
}
