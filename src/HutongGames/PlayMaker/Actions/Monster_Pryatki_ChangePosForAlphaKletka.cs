/*
 * Snaps the Kletka object's x and y down to a 64-unit grid, leaving z unchanged.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Transform")]
	public class Monster_Pryatki_ChangePosForAlphaKletka : FsmStateAction
	{
		public FsmGameObject Kletka;
		GameObject go;
		Vector3 pos;
		float x;
		float y;
		float z;
		public override void OnEnter()
		{	
			go = Kletka.Value;
			pos = go.transform.position;
			x = pos.x;
			y = pos.y;
			z = pos.z;
			x = x / 64;
			// The int cast truncates toward zero, so x 130 becomes 128, but -10 becomes 0 rather
			// than -64.
			int cellIndex = (int)x;
			x = cellIndex;
			x = x * 64;
			y = y / 64;
			cellIndex = (int)y;
			y = cellIndex;
			y = y * 64;
			pos = new Vector3 (x, y, z);
			go.transform.position = pos;
			Finish();
		}
	}
}
