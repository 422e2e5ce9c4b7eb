/*
 * Dialog that shows a text message. When appearPaperSnowOnStart is set, it spawns a paper-snow
 * effect as its child on Start. LoadPaperSnow replaces any earlier instance, so only the latest
 * effect remains.
 */
using UnityEngine;

public class GetBonusDialogController : MonoBehaviour {
	public UILabel contextLabel;
	
	public GameObject paperSnowPrefab;
	
	public Vector3	paperSnowInitialPosition;
	protected GameObject	paperSnowObject;
	
	public bool		appearPaperSnowOnStart		= true;
	
	public void Start ()
	{
		// オープン画面で復旧ダイアログに白い紙吹雪をのせて欲しいという要望があった
		if (appearPaperSnowOnStart)
		{
			LoadPaperSnow();
		}
	}
	
	public void LoadPaperSnow()
	{
		if (paperSnowObject != null)
		{
			DestroyObject(paperSnowObject);
		}
		
		paperSnowObject = GameObjectUtility.Instantiate(paperSnowPrefab);
		// Parenting first lets the local position and scale below place the effect relative to the
		// dialog.
		paperSnowObject.transform.parent		= gameObject.transform;
		paperSnowObject.transform.localPosition	= paperSnowInitialPosition;
		paperSnowObject.transform.localScale	= Vector3.one;
	}
	
	public void SetText(string text)
	{
		if (contextLabel != null) {
			contextLabel.text = text;
		}
	}
}
