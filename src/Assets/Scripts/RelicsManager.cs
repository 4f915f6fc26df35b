using UnityEngine;

public class RelicsManager : MonoBehaviour {

	public bool ReadyToClosePannel;

	//Marca a peca da reliquia no save e mostra a mensagem no painel das armas e magias.
	public void CollectRelic (int RelicID, int PieceID) {
		SaveLoad SL = GetComponent<SaveLoad> ();
		WeaponSpellManager WSM = GetComponent<WeaponSpellManager> ();

		// Loads the slot first, so the save writes the file's current values plus this piece.
		SL.LoadFile (GetComponent<PlayerPrefsManager> ().SlotInUse);
		if (RelicID == 0) {
			SL.TempPartsGreenMedal [PieceID] = 1;
		}
		if (RelicID == 1) {
			SL.TempPartsHorseToy [PieceID] = 1;
		}
		if (RelicID == 2) {
			SL.TempPartsArmor [PieceID] = 1;
		}
		SL.SaveFile (GetComponent<PlayerPrefsManager> ().SlotInUse);

		WSM.MessageText.text = "You got a relic piece!";
		WSM.PannelMessage.SetActive (true);
		WSM.PannelMessage.GetComponent<RectTransform> ().localPosition = new Vector3 (0, WSM.PannelMessage.GetComponent<RectTransform> ().localPosition.y, 0);
		// Talking blocks movement, jumping and spell and weapon input in PlayerBtns until
		// ClosePannel clears it.
		WSM.P.Talking = true;
		// The next attack press on this chest goes to ClosePannel instead of opening.
		ReadyToClosePannel = true; //fecha no proximo toque (PlayerBtns.Attack)
	}

	public void ClosePannel (GameObject BauObj) {
		GetComponent<WeaponSpellManager> ().PannelMessage.SetActive (false);
		GetComponent<WeaponSpellManager> ().P.Talking = false;
		ReadyToClosePannel = false;
		BauObj.GetComponent<BoxCollider2D> ().enabled = false; //como os baus ja coletados (Bau.cs)
		// Clearing the target lets the next attack press attack again.
		GetComponent<PlayerBtns> ().ObjectToInteract = null;
		GetComponent<ManagerUI> ().GetBau = false;
	}
}
