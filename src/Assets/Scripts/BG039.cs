/// <summary>
/// Checks one blocking flag before handling any click. It then moves to background 40 or 42, or,
/// for case 2, to 45 with FLAG_ID_CLEAR set and to 43 without it.
/// </summary>
public class BG039 : QuizBG
{
	public BG039()
	{
	}

	public void OnClick(int no)
	{
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG040_ITEM2))
			{
				return;
			}
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG042_GET))
		{
			return;
		}
		switch (no)
		{
		case 0:
			m_scene.ChangeBG(40);
			break;
		case 1:
			m_scene.ChangeBG(42);
			break;
		case 2:
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
			{
				m_scene.ChangeBG(45);
			}
			else
			{
				m_scene.ChangeBG(43);
			}
			break;
		}
		m_scene.KetteiSePlay();
	}
}
