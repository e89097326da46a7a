using UnityEngine;

public class CheatcodeScript : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.I))
        {
            ScoreManager.AddCoins(9999);
        }
    }
}
