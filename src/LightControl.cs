using UnityEngine;

public class LightControl : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Flickers by choosing a new intensity between 4 and 5 every frame.
        transform.GetComponent<Light>().intensity = Random.RandomRange(4f, 5f);
    }
}
