/*
 * Holds references into a loaded world map prefab. These are its scroll views, which the loading
 * screen wires to the drag regions, the background, the first object panel flagged clearObject,
 * and the green ground sprite with its starting height. themeIndex is read from the name of the
 * first child under the level-node location.
 */
using UnityEngine;


public class PUIWorldmap : MonoBehaviour
{
	// ---------------------------------------------------------------------
	//  Prefab Cache
	// ---------------------------------------------------------------------
	public UIScrollView[]			uiScrollViews
	{ get; private set; }
	
	public PUIWorldMapObjPanel		uiWorldMapObjPanel
	{ get; private set; }
	
	public Transform				tmBG
	{ get; private set; }
	
	public int						themeIndex
	{ get {
		Transform tm = transform.Find( "Panel_LevelNode/Location" );
		// Drops the first five characters and parses the rest as an integer, so a child named
		// "abcde7" gives 7.
		string name = tm.GetChild(0).name.Remove(0, 5); 
		
		return GValueParse.IntParse(name);
	}}	
	
	private UISprite m_uiSpriteGround;
		
	/// <summary>
	/// Set only when the uiSpriteGround getter first finds the sprite, so it reads 0 until that
	/// getter has run.
	/// </summary>
	public int			groundHeightInit
	{ get;private set; }
	
	public UISprite		uiSpriteGround
	{ get { 
		if( null == m_uiSpriteGround )
		{
			Transform tm = transform.Find("Panel_BG/Bg/Ground (Green)/Sprite (Green Land)");
			if( null != tm )
			{
				m_uiSpriteGround = tm.GetComponent<UISprite>();
				groundHeightInit = m_uiSpriteGround.height;
			}
		}
		
		return m_uiSpriteGround;
	}}
	
	void Awake()
	{
		PUIWorldMapObjPanel[] uiWorldMapObjPanels = GetComponentsInChildren<PUIWorldMapObjPanel>();
		uiScrollViews = GetComponentsInChildren<UIScrollView>();
		tmBG = transform.Find("Panel_BG/Bg/Sprite (Desert)");
		
		for( int i = 0; i < uiWorldMapObjPanels.Length; i++ )
		{
			// The first panel with clearObject set is kept. If no panel has it, uiWorldMapObjPanel
			// stays null.
			if ( uiWorldMapObjPanels[i].clearObject == true )
			{
				uiWorldMapObjPanel = uiWorldMapObjPanels[i];
				break;
			}
		}
	}
}
