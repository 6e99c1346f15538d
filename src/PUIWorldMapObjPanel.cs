/*
 * Collects world-map objects under HorGroup children, hides or shows them each frame by their
 * vertical viewport position, and, when clearObject is set, indexes their Position children by id
 * so stages can be marked clear. Awake scans tmParent, defaulting to this transform. _UpdateObject
 * stores every HorGroup child for the per-frame check, and _UpdateClearObject groups
 * PUIWorldMapObject components by key. SetClear switches every object of an id at once, while the
 * OnClear coroutine does it one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//=====================================================================================
// class : PUIWorldMapObjPanel
//=====================================================================================
public class PUIWorldMapObjPanel : PUIBase
{
	//==================================================================
	// 멤버변수
	//==================================================================
	public	Transform						tmParent		= null;

	/// <summary>
	/// Must be set before Awake runs; otherwise no ids are registered and SetClear and OnClear find
	/// nothing.
	/// </summary>
	public	bool							clearObject		= false;

	private	List<GameObject>				m_listObject	= new List<GameObject>();
	private	Dictionary<string, List<PUIWorldMapObject>>	m_hashObject	= new Dictionary<string, List<PUIWorldMapObject>>();
	
	public 	float							viewportAddGap	= 0.15f;


	//==================================================================
	// special member func
	//==================================================================
    public PUIWorldMapObjPanel()
    {
    }

	public override void Awake()
	{
		base.Awake();

		if (null == tmParent)
		{
			tmParent	= transform;
		}

		// object
		for (var i = 0; i < tmParent.childCount; ++i)
		{
			var tm	= tmParent.GetChild(i);
			if (false == tm.name.Equals("HorGroup"))
			{
				continue;
			}

			_UpdateObject(tm);
		}
	}

	private void Update()
	{
		// Uses the first UI camera; while it has no camera nothing is toggled.
		var cam	= UICamera.first.cachedCamera;
		if (null == cam)
		{
			return;
		}

		// Objects are switched on and off every frame, so their own OnEnable runs each time they
		// come back into range.
		for (int i = 0, imax = m_listObject.Count; i < imax; ++i)
		{
			m_listObject[i].SetActive(IsViewIn(cam, m_listObject[i].transform.position, viewportAddGap));
		}
	}

	
	//==================================================================
	// member func
	//==================================================================
	public void SetClear(string id, bool IsClear, bool IsAnimation)
	{
		List<PUIWorldMapObject>				listObject	= null;

		if (m_hashObject.TryGetValue(id, out listObject))
		{
			for (int i = 0, imax = listObject.Count; i < imax; ++i)
			{
				listObject[i].SetClear(IsClear, IsAnimation);
			}
		}
	}

	public IEnumerator OnClear(string id, bool IsClear, bool IsAnimation)
	{
		List<PUIWorldMapObject>				listObject	= null;

		if (m_hashObject.TryGetValue(id, out listObject))
		{
			var i = 0;
			var iMax = listObject.Count;
			// Waits 0.3 seconds after each object, so three objects take about 0.9 seconds; it
			// only runs when started as a coroutine.
			while(i < iMax)
			{
				listObject[i].SetClear(IsClear, IsAnimation);
				yield return new WaitForSeconds(0.3f);

				++i;
			}
		}
	}

	private	void _UpdateObject(Transform tm)
	{
		for (var i = 0; i < tm.childCount; ++i)
		{
			var	tmChild	= tm.GetChild(i);
			var	goObj	= tmChild.gameObject;
			m_listObject.Add(goObj);

			if (clearObject)
			{
				_UpdateClearObject(tmChild);
			}
		}
	}

	private void _UpdateClearObject(Transform tm)
	{
		for (var i = 0; i < tm.childCount; ++i)
		{
			var	tmChild		= tm.GetChild(i);
			var goObj		= tmChild.gameObject;

			// 포지션 정보
			if (tmChild.name.StartsWith("Position"))
			{
				// Names are split on '-'; at least two parts are needed, and three when the second
				// is Lock. Example: "Position-12" gives key "12" and "Position-Lock-3" gives
				// "Lock3".
				var	splits	= tmChild.name.Split('-');

				List<PUIWorldMapObject>		list	= null;
				var key		= splits[1].Equals("Lock") ? splits[1] + splits[2] : splits[1];
				if (false == m_hashObject.TryGetValue(key, out list))
				{
					list	= new List<PUIWorldMapObject>();
					m_hashObject.Add(key, list);
				}

				var map	= goObj.GetComponent<PUIWorldMapObject>();
				if (null == map)
				{
					// Adds the component when the object lacks it, so every registered position
					// can take SetClear.
					map	= goObj.AddComponent<PUIWorldMapObject>();
				}

				list.Add(map);
			}
		}
	}
	
	public static bool IsViewIn(Camera cam, Vector3 vPos, float fViewGap)
	{
		var vPoint	= cam.WorldToViewportPoint(vPos);
		// Only y is tested: with a gap of 0.15, y from -0.15 to 1.15 counts as in view, so 1.1 is
		// shown and 1.2 is hidden; x is ignored.
		if ((-fViewGap > vPoint.y) || ((1.0f + fViewGap) < vPoint.y))
		{
			return false;
		}

		return true;
	}
}
