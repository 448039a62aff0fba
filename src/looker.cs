using UnityEngine;

/// <summary>
/// Makes this object face the main camera every frame, for example to keep billboard elements
/// readable.
/// </summary>
public class looker : MonoBehaviour
{
    public GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        // Takes the first GameManager found in the scene. If there is none, Update will throw.
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(gm.maincam.transform);
    }
}
