using UnityEngine;

/// <summary>
/// The player's car: drives up the road until it crashes, steered by the two pedals.
/// </summary>
public class PlayerMover : MonoBehaviour
{
    // The run's state outlives the scene, so the game-over screens and the menu can read it.
    public static float speed;
    public static float totalScore;
    public static int coins;
    public static bool crashed;

    public ButtonUIController leftPedal;
    public ButtonUIController rightPedal;
    public float startSpeed = 1;
    public float acceleration = 0.02f;
    public float steerSpeed = 3;
    public float roadHalfWidth = 2;

    void Start()
    {
        speed = startSpeed;
        totalScore = 0;
        coins = 0;
        crashed = false;
        GetComponent<SpriteRenderer>().sprite = CyneVik.GameConstructor.GameConstructor.Instance.playerCars[PlayerPrefsX.GetInt("selectedPlayerCarNumber", 0)];
    }

    void Update()
    {
        if (crashed)
        {
            return;
        }
        // The score grows by the distance driven; the pedals' inputs add up, kept on the road.
        float distance = speed * Time.deltaTime;
        totalScore += distance;
        speed += acceleration * Time.deltaTime;
        Vector3 position = transform.position;
        position.y += distance;
        position.x = Mathf.Clamp(position.x + (leftPedal.input + rightPedal.input) * steerSpeed * Time.deltaTime, -roadHalfWidth, roadHalfWidth);
        transform.position = position;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Coin")
        {
            coins++;
            Destroy(other.gameObject);
        }
        else if (other.tag == "Car")
        {
            crashed = true;
            UiManagerGame.Instance.ToggleGameOver(true);
        }
    }
}
