/*
 * Creates ten inactive arrows at start and hands out the first inactive one on request, so arrows
 * are reused rather than created per shot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool arrow;

    [SerializeField] private GameObject bulletPrefab;
    private List<GameObject> arrowObjects = new List<GameObject>();
    private int amountToPool = 10;

    private void Awake() {
        // Only the first pool becomes the static reference; later ones stay unreferenced.
        if (arrow == null) {
            arrow = this;
        }
    }
    void Start()
    {
        for (int i = 0; i < amountToPool; i++)
        {
            GameObject arrow = Instantiate(bulletPrefab);
            arrow.SetActive(false);
            arrowObjects.Add(arrow);
        }
    }

    public GameObject GetArrowObjects()
    {
        for (int i = 0; i < arrowObjects.Count; i++)
        {
            if (!arrowObjects[i].activeInHierarchy) {
                return arrowObjects[i];
            }
        }
        // Null means all ten arrows are in flight.
        return null;
    }
}
