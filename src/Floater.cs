using UnityEngine;

/// <summary>
/// Bobs an object vertically around its starting position.
/// </summary>
public class Floater : MonoBehaviour
{
    public float amplitude = 1f;
    public float frequency = 1f;
    private Vector2 positionOffset;
    private Vector2 tempPosition;

    // Start is called before the first frame update
    void Start()
    {
        positionOffset = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        tempPosition = positionOffset;
        // The period is 2/frequency seconds; for example, frequency 1 gives one full bob every 2
        // s, spanning ±amplitude.
        tempPosition.y += Mathf.Sin(Time.fixedTime * Mathf.PI * frequency) * amplitude;

        transform.position = tempPosition;
    }
}
