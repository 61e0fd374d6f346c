using System;
using UnityEngine;

/// <summary>
/// In-game state that the enemies read and write.
/// </summary>
[Serializable]
public class gui_script : MonoBehaviour
{
	[NonSerialized()]
	public static bool stopescene = false;
	[NonSerialized()]
	public static int currentscore = 0;
	[NonSerialized()]
	public static int HEALTH = 100;
	[NonSerialized()]
	public static bool kill = false;

	public virtual void  Update (){
		if (HEALTH <= 0)
		{
			kill = true;
		}
	}

}
