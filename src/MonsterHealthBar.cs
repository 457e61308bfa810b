/*
 * Keeps a monster's health slider at the monster's position plus offset each frame and sets its
 * maximum and current values.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterHealthBar : MonoBehaviour
{
    public Transform monster;
    public Slider slider;

    public Vector3 offset = new Vector3(-1f, 0.5f, 0f);

    private void Update() {
        transform.position = monster.position + offset;
    }

    public void SetMaxHealth(float health) {
        slider.maxValue = health;
        slider.value = health;
    }

    public void SetHealth(float health) {
        slider.value = health;
    }
}
