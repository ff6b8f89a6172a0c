using UnityEngine;

/// <summary>
/// One row of the solo bonus panel, tagged "row".
/// </summary>
public class bonusRow : MonoBehaviour {

	/// <summary>
	/// Replays the row's own animation from its start.
	/// </summary>
	public void Init () {
		GetComponent<Animation> ().Stop ();
		GetComponent<Animation> ().Play ();
	}
}
