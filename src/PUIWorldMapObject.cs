/*
 * Swaps a map object between a default visual (first child) and a cleared visual (second child),
 * with either a particle burst or an animator trigger. SetClear sets the state, and OnEnable fires
 * the stored trigger again when the object is re-enabled.
 */
using UnityEngine;

//=====================================================================================
// class : PUIWorldMapObject
//=====================================================================================
public class PUIWorldMapObject : PUIBase
{
	//=================================================================================
	//	멤버변수
	//=================================================================================
	private	GameObject					m_goDefault		= null;
	private	GameObject					m_goClear		= null;
	private	Animator					m_animatorClear	= null;
	private	ParticleSystem				m_particle		= null;


	private string						m_strTrigger	= string.Empty;


	//=================================================================================
	//	special member func
	//=================================================================================
    public PUIWorldMapObject()
    {

    }

	public override void Awake()
	{
		base.Awake();

		Transform	tmObj = transform;
		// Requires at least two children in this order; SetClear uses both objects found here.
		m_goDefault		= tmObj.GetChild(0).gameObject;
		m_goClear		= tmObj.GetChild(1).gameObject;
		m_animatorClear	= m_goClear.GetComponentInChildren<Animator>();
		m_particle		= m_goClear.GetComponentInChildren<ParticleSystem>();
	}

	public override void OnEnable()
	{
		base.OnEnable();

		// m_strTrigger stays empty until a non-animated clear sets it, so before that nothing is
		// fired.
		if (null != m_animatorClear && false == string.IsNullOrEmpty(m_strTrigger))
		{
			m_animatorClear.SetTrigger(m_strTrigger);
		}
	}


	//=================================================================================
	//	member func
	//=================================================================================
	public void SetClear(bool IsClear, bool IsAnimation)
	{
		if (IsClear)
		{
			m_goDefault.SetActive(false);
			m_goClear.SetActive(true);

			// The animated path plays only the particle and does not store the stay trigger.
			if (IsAnimation)
			{
				if (null != m_particle)
				{
					m_particle.Play();
				}
			}
			else
			{
				if (null != m_animatorClear)
				{
					m_strTrigger	= "MapObj Stay";
					m_animatorClear.SetTrigger(m_strTrigger);
				}
			}
		}
		else
		{
			// m_strTrigger is not reset here, so OnEnable keeps firing the stay trigger after a
			// revert.
			m_goDefault.SetActive(true);
			m_goClear.SetActive(false);
		}
	}
}
