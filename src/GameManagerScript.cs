using UnityEngine;

/// <summary>
/// The gameplay scene's script. The menu only reads isNext, which stays false until the game
/// scene sets it to reopen the menu on level selection.
/// </summary>
public class GameManagerScript : MonoBehaviour
{
	public static bool isNext;
}
