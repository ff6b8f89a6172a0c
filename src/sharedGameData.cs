/*
 * Holds state shared across scenes in static fields, so values survive scene loads but reset when
 * the app restarts, and nothing here saves them.
 */
using System.Collections.Generic;
using UnityEngine;

public class sharedGameData : MonoBehaviour {
	/// <summary>
	/// Five static string-to-Sprite maps, each created empty when the class loads.
	/// </summary>
	public static Dictionary <string,Sprite> dictSprites 		= new Dictionary<string, Sprite>();
	public static Dictionary <string,Sprite> dictSpritesL 		= new Dictionary<string, Sprite>();
	public static Dictionary <string,Sprite> dictSpritesAc 		= new Dictionary<string, Sprite>();
	public static Dictionary <string,Sprite> dictSpritesAcL 	= new Dictionary<string, Sprite>();
	public static Dictionary <string,Sprite> dictSpritesBricks 	= new Dictionary<string, Sprite>();
	//In menu
	public static bool fMute = false;

	//In game
	public static int cScore = 0;
	public static int iA = 0;
	public static int iS = 0; 
	public static bool fSkinAvailable = true;
	public static bool fAcceAvailable = true;
	public static int cntAds = 4;

}
