// Stand-in for the Realistic Car Controller package: RCC_Camera keeps the car it follows and its distance
// and height; RCC_CarControllerV3 is a behaviour the game switches on and off. Nothing is driven or drawn.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;
    public float TPSDistance = 6f;
    public float TPSHeight = 2f;

    public void SetPlayerCar(GameObject player)
    {
        playerCar = player;
    }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}
