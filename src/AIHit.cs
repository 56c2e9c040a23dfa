using UnityEngine;

/// <summary>
/// On each rival car: every time the player's car runs into it, its health bar shrinks by 1/value
/// through the scene's AIHealth (4 empties a full bar in four hits).
/// </summary>
public class AIHit : MonoBehaviour
{
    public GameObject healthBar;
    public float value;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.root.tag == "Player")
        {
            LevelManager.StaticInstance.AIHealthObj.setHealthBar(value, healthBar);
        }
    }
}
