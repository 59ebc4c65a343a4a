/*
 * Moves a pointer marker with the drag and passes character enter and exit to LevelMg while a word
 * is being drawn. The drag start sets StartRay and its finish clears it; LastMainChar holds the
 * most recently entered character.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class PointerHelper : MonoBehaviour
{
	public static PointerHelper Manager;
	private Transform LastMainChar;
    private bool StartRay;
	private RectTransform TransformRect;
	private void Awake()
    {
        // The last instance to wake becomes Manager.
        Manager = this;
    }
	// Start is called before the first frame update
	void Start()
    {
		TransformRect = GetComponent<RectTransform>();
		Linker.Link.LevelMg.OnCreatingWordStart += OnCreatingWordStart;
        Linker.Link.LevelMg.OnCreatingWordFinish += OnCreatingWordFinished;
        Linker.Link.LevelMg.OnCreatingWord += UpdatePointHelperPosition;
    }

    void OnCreatingWordStart(Transform origin)
    {
        StartRay = true;
        LastMainChar = origin;
	}
    void OnCreatingWordFinished(){
        StartRay = false;
        LastMainChar = null;
    }
	public void UpdatePointHelperPosition(Vector2 pos){
		// z is fixed at -10, whatever the input.
		TransformRect.position =new Vector3(pos.x,pos.y,-10);
	}
	public void OnEnterMainChar(Transform mainChar)
	{
		if(StartRay){
			LastMainChar = mainChar;
			Linker.Link.LevelMg.OnSelectChar(mainChar.GetComponent<MainChar>());
		}
		

    }
    public void OnExitMainChar(Transform mainChar)
    {
        if (StartRay)
        {
            // Reports LastMainChar, the last character entered, not the transform passed in.
            Linker.Link.LevelMg.OnExitChar(LastMainChar.GetComponent<MainChar>());
        }
    }
}
