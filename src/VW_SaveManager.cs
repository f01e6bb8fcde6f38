/*
 * Stores the high score under one PlayerPrefs key and writes it to disk at once; loading returns 0
 * when nothing has been saved yet.
 */
using UnityEngine;

public class VW_SaveManager : MonoBehaviour {
	
	public VW_SaveManager()
	{}

	public static void SaveHighScore(int highScore)
	{
		PlayerPrefs.SetInt(VW_Consts.sv_highscore, highScore);
		PlayerPrefs.Save();
	}

	public static int LoadHighScore()
	{
		return PlayerPrefs.HasKey(VW_Consts.sv_highscore) ? PlayerPrefs.GetInt(VW_Consts.sv_highscore) : 0;
	}


}
