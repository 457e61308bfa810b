/*
 * Holds a monster's tunable stats; while it runs, the initial values are restored into speed and
 * attackCD.
 */
using UnityEngine;

public class Monster : MonoBehaviour
{
    public float health;
    public MonsterHealthBar healthBar;
    public float maxHealth = 100;
    public float damage = 2;
    public float initialSpeed = 2;
    public float speed = 2;
    public float initialAttackCD = 1;
    public float attackCD = 1;
}
