/*
 * A plain singleton, not a component, that counts activations and reveals lu_static and lu_move
 * once curActiveCount equals needActiveCount.
 */
using Game;
using UnityEngine;

public class CheckGameState
{
	public int needActiveCount ;

	public int curActiveCount ;

	private static CheckGameState instance = null;

	private GameObject luStatic;
	private GameObject luMove;

	private CheckGameState()
	{
		this.needActiveCount = 0;
		this.curActiveCount = 0;
		// GameObject.Find returns only active objects, so the first access to Instance must happen
		// while both objects are active in the scene. They are hidden right after.
		this.luStatic = GameObject.Find("lu_static");
		this.luStatic.SetActive(false);
		this.luMove = GameObject.Find("lu_move");
		this.luMove.SetActive(false);
	}

	public static CheckGameState Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CheckGameState();
			}
			return instance;
		}
	}

	public bool IsAllFinish()
	{
		return this.curActiveCount == this.needActiveCount;
	}

	public void AddCurActiveCount()
	{
		this.curActiveCount++;
		if (this.IsAllFinish())
		{
			this.Finish();
		}
	}

	private void Finish()
	{
		this.luStatic.transform.GetComponent<AppearInTime>().Init();
		this.luStatic.SetActive(true);
		this.luMove.SetActive(true);
	}
}
