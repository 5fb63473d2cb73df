using System.Collections.Generic;

/// <summary>
/// The league's defence teams: the three that PanelLiendau loads, on shield slots.
/// </summary>
public class GroupLienDauDef : GroupLienDauTeams
{
	protected override List<List<HeroModel>> Teams
	{
		get { return GetComponentInParent<PanelLiendau>().m_LstHeroTeamDef; }
	}

	protected override int TypeTeam
	{
		get { return 1; }
	}

	/// <summary>
	/// Shows the loaded teams on the tab that is open.
	/// </summary>
	public void LoadTeamDef()
	{
		ShowTeam();
	}
}
