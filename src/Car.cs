using UnityEngine;

//the player's car: game stops it when the level ends
public class Car : MonoBehaviour
{
    public void OutOfTime()
    {
        enabled = false;
    }

    public void Clear()
    {
        enabled = false;
    }
}
