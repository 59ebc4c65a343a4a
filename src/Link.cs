/*
 * Static references to one object of each scene type, searched among inactive objects too, so
 * hidden panels and managers are found.
 */
using UnityEngine;

namespace Linker
{
	/// <summary>
	/// Scene-wide references, filled in Awake so every Start can use them.
	/// </summary>
	public class Link : MonoBehaviour
	{
		public static GameManager GameMg;
		public static LevelManager LevelMg;
		public static ExtraWordHandler ExtraWordMg;
		public static CrossyHandler CrossyHandler;
		public static CrossyLevelHandler CrossyLevelHandler;
		public static InGameAnimCtrl InGameAnimCtrl;
		public static Learn Learn;
		public static MenuCloser MenuCloserHandler;
		public static UiButton UiButton;
		/// <summary>
		/// Not searched here; MapHandler assigns itself in its own Awake.
		/// </summary>
		public static MapHandler MainMapHandel;
		public static Server Server;
		public static DialogBox DialogBox;
		public static InviteByStepHandler InviteMg;

		private void Awake()
		{
			// FindObjectOfType gives a single match or null, so a type with several instances in
			// the scene yields just one of them.
			GameMg = FindObjectOfType<GameManager>(true);
			LevelMg = FindObjectOfType<LevelManager>(true);
			ExtraWordMg = FindObjectOfType<ExtraWordHandler>(true);
			CrossyHandler = FindObjectOfType<CrossyHandler>(true);
			CrossyLevelHandler = FindObjectOfType<CrossyLevelHandler>(true);
			InGameAnimCtrl = FindObjectOfType<InGameAnimCtrl>(true);
			Learn = FindObjectOfType<Learn>(true);
			MenuCloserHandler = FindObjectOfType<MenuCloser>(true);
			UiButton = FindObjectOfType<UiButton>(true);
			Server = FindObjectOfType<Server>(true);
			DialogBox = FindObjectOfType<DialogBox>(true);
			InviteMg = FindObjectOfType<InviteByStepHandler>(true);
		}
	}
}
