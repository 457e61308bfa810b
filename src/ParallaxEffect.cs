/*
 * Moves a background sprite by parallaxEffect times the camera x, so a value of 0 stays fixed to
 * the world and 1 moves with the camera.
 */
using UnityEngine;

public class ParallaxEffect : MonoBehaviour
{
    private float length;
    private float startPosition;
    public GameObject cam;

    public float parallaxEffect;


    void Start()
    {
        startPosition = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }

    void Update()
    {
        float distance = (cam.transform.position.x * (1 - parallaxEffect));
        float move = cam.transform.position.x * parallaxEffect;

        transform.position = new Vector3(startPosition + move, transform.position.y, transform.position.z);

        // Once the camera passes a full sprite width beyond the start, the start shifts by that
        // width, so the sprite repeats.
        if (distance > startPosition + length) {
            startPosition += length;
        } else if (distance < startPosition - length) {
            startPosition -= length;
        }
    }
}
