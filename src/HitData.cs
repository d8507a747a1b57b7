/*
 * Carries one hit's damage amount and range as plain fields.
 */
using UnityEngine;

public class HitData
    {
    public float damage;
    public float range;
    }
