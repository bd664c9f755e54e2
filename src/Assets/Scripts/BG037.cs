/// <summary>
/// Sends each of three clicks to another background, but refuses the move when GlobalData flags
/// show that spot's items are already collected. Which flags count depends on whether FLAG_ID_CLEAR
/// is set.
/// </summary>
public class BG037 : QuizBG
{
	public BG037()
	{
	}

	public void OnClick(int no)
	{
		switch (no)
		{
		case 0:
			// With FLAG_ID_CLEAR set, the move is blocked only when both BG040_ITEM2 and
			// BG050_ITEM2 are set; without it, BG050_ITEM alone blocks. A blocked click returns
			// before KetteiSePlay.
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
			{
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG040_ITEM2) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_ITEM2))
				{
					return;
				}
			}
			else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_ITEM))
			{
				return;
			}
			m_scene.ChangeBG(38);
			break;
		case 1:
			m_scene.ChangeBG(52);
			break;
		case 2:
			// The move is blocked only when all five flags of the active set are set. If any one
			// of them is unset, the click goes through to background 59.
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
			{
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG076_CARD) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR2) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG072_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG085_CLEAR) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG069_ITEM))
				{
					return;
				}
			}
			else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG008_CLEAR) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG066_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_CLEAR) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG049_CLEAR) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG070_ITEM))
			{
				return;
			}
			m_scene.ChangeBG(59);
			break;
		}
		m_scene.KetteiSePlay();
	}
}
