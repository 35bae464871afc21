/*
 * Applies one bowl costume to exactly two bowls, food at index 0 and water at index 1, and
 * forwards forced refreshes to every bowl.
 */
using UnityEngine;

public class BowlManger : MonoBehaviour {
	enum BowlFood {
		Food = 0,
		Water = 1,
	}

	[SerializeField] UI_Bowl[] BowlData;
	
	public void ChangeBowl(int _iCostume) {
		if(2 != BowlData.Length) {
			Debug.LogError ("ERROR BowlData is not 2");
			return;
		}

		// Both bowls get the same front and back textures.
		Texture front = GameData.GetInstance ().GetBowlTexture (_iCostume, true);
		Texture back = GameData.GetInstance ().GetBowlTexture (_iCostume, false);

		BowlData[(int)BowlFood.Food].ChangeBowlImg (front, back);
		BowlData[(int)BowlFood.Water].ChangeBowlImg (front, back);
	}

	public void ForceFoodChecker () {
		for (int i = 0; i < BowlData.Length; ++i) {
			BowlData [i].ForceFoodChecker ();
		}
	}
}
