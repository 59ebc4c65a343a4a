using UnityEngine;

public class CrossyHandler : MonoBehaviour
{
	[HideInInspector]
	public CrossyResponseClass CrossyInfo;

	/// <summary>
	/// Parses the raw GameInfo and Design strings into their models and holds the response.
	/// </summary>
	public void OnCrossyLevelRecive(CrossyResponseClass result, bool status, bool httpError)
	{
		if (!status || result == null)
		{
			Debug.LogError("Crossy level not received, http error: " + httpError);
			return;
		}
		result.GameInfoModel = JsonUtility.FromJson<CrossyGameInfoClass>(result.GameInfo);
		result.DesignModel = JsonUtility.FromJson<CrossyLevelDataModel>(result.Design);
		CrossyInfo = result;
	}
}
