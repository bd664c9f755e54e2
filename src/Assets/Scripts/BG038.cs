/// <summary>
/// Sends two clicks to backgrounds 39 and 46. Each move is blocked by a flag chosen by
/// FLAG_ID_CLEAR, and a blocked click returns without KetteiSePlay.
/// </summary>
public class BG038 : QuizBG
{
	public BG038()
	{
	}

	public void OnClick(int no)
	{
		switch (no)
		{
		case 0:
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
			m_scene.ChangeBG(39);
			break;
		case 1:
			// This case follows the same pattern as case 0, using BG050_ITEM2 in FLAG_ID_CLEAR
			// mode and BG050_ITEM otherwise.
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
			{
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_ITEM2))
				{
					return;
				}
			}
			else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_ITEM))
			{
				return;
			}
			m_scene.ChangeBG(46);
			break;
		}
		m_scene.KetteiSePlay();
	}
}
