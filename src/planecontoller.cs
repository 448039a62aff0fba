using UnityEngine;

/// <summary>
/// Enemy plane that flies left across the screen, fires once and then removes itself.
/// </summary>
public class planecontoller : MonoBehaviour
{
    public float speed;
    public GameObject spawnpoint;
    public GameObject bullet;
    public GameManager gm;
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        // Fires one bullet 1.5 to 2.5 seconds after spawning. The plane is removed after 10
        // seconds.
        Invoke("Fire", Random.Range(1.5f,2.5f));
        Destroy(gameObject,10f);
    }
    void Update()
    {
        // speed is in units per second, so the flight is the same at any frame rate.
        transform.Translate(Vector3.left * speed * Time.deltaTime);
    }
    public void Fire()
    {
        Instantiate(bullet, spawnpoint.transform.position, spawnpoint.transform.rotation);
    }
}
