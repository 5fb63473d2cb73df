/// <summary>
/// The clan-war hero picker under the shorter name its catalogues know it by: the popup object
/// holds this script, so the fields typed PopupChoseHeroMember and PopupChoseHero find the same one.
/// </summary>
public class PopupChoseHero : PopupChoseHeroMember
{
}
