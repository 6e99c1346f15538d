/*
 * Shows a loading screen while the world map changes. ChangeMap activates the screen and starts
 * OnLoading. OnLoading waits a frame, sets the new map ID on the world-map manager and
 * reinitialises it, then waits another frame and hides the screen. Load destroys the current map,
 * instantiates the prefab for the ID and points the drag regions at the new map's scroll views.
 */
using UnityEngine;
using System.Collections;

public class PUIWorldMapLoading : PUIBase {

    public PUIWorldmap	uiWorldmap
	{ get; set; }

	private UIDragScrollView[] m_uiDragScrollViews = null;
	public UIDragScrollView[]	uiDragScrollViews
	{ get { 
		if( null == m_uiDragScrollViews )
		{
			// Looked up once by scene path and cached, so every later map reuses the same drag
			// views.
			GameObject goDragRegion = GameObject.Find( "UI Root (2D)/Drag region (Map)" );		
			m_uiDragScrollViews = goDragRegion.GetComponentsInChildren<UIDragScrollView>();
		}				
		return m_uiDragScrollViews;			
	}}

    public void ChangeMap(int id)
    {        
        // An active screen means a change is already running, so further calls are dropped.
        if ( gameObject.activeSelf == true )
            return ;
        
		gameObject.SetActive( true );
        
        StartCoroutine( OnLoading( id ) );
    }
    
    public PUIWorldmap Load( int id )
    {      
        // 기존 맵 삭제
        if ( null != uiWorldmap )
        {
            Destroy(uiWorldmap.gameObject);
        }
		
        // The prefab path is built from the ID; for example, 3 gives "Prefabs/Worldmap/Map-3".
        GameObject go = Instantiate( Resources.Load( "Prefabs/Worldmap/Map-" + id.ToString() ) ) as GameObject;			
        if ( null != go)
        {
			if( null != (uiWorldmap = go.GetComponent<PUIWorldmap>()) )
			{
	            Transform tm = uiWorldmap.transform;
	            tm.parent = UIRoot.list[0].transform;
	            tm.localPosition = Vector3.zero;
	            tm.localRotation = Quaternion.identity;
	            tm.localScale = Vector3.one;
				
				// Drag views are matched to scroll views by index, so the map needs at least as
				// many scroll views as there are drag views.
				for( int i=0; i< uiDragScrollViews.Length; i++ )
				{
					uiDragScrollViews[i].scrollView = uiWorldmap.uiScrollViews[i];
				}
			}
        }
        
        return uiWorldmap;
    }
    
    IEnumerator OnLoading(int id)
    {
        // Waiting one frame lets the just-activated screen render before Init runs.
        yield return null;
        
		// 재셋팅!
        GSingletonMono<PWorldMapManager>.Inst.updateScrollPos = false;
		GSingletonMono<PWorldMapManager>.Inst.worldMapID = id;
        GSingletonMono<PWorldMapManager>.Inst.Init();
        
        yield return null;
				
        gameObject.SetActive( false );
    }

}
