using UnityEngine;

/*
 * @brief			RaceAbillity管理クラス
 */

public class RaceAbillityManager : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		this.enabled = false;
	}

	// Update is called once per frame
	void Update()
	{
	}
}
