using UnityEngine;

/// <summary>
/// アサートウィンドウ. デバッグビルドのみ共通オブジェクトの子として作られる.
/// </summary>
public class AssertWindow : MonoBehaviour
{
}
