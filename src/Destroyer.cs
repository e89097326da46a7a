/*
 * Destroys cars and coins once they leave this object's trigger area.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Car" || other.tag == "Coin")
        {
            Destroy(other.gameObject);
        }
    }
}
