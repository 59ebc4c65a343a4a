/*
 * Shows one season map at a time and sets each season button's state from the profile.
 * MapInitialSatrt opens the map of the season to show, unlocks, marks or locks every button, and
 * when the profile has reached a season not yet seen, starts on the previous season, animates on
 * to the new one and records it as seen. NextMap and PreviousMap step between maps and place the
 * view on a season; Back is ignored while the level menu animates.
 */
using Linker;
using UnityEngine;

/// <summary>
/// The season maps: each MapData holds the season buttons of one map.
/// </summary>
public class MapHandler : SimpleMenu<MapHandler>
{
    /// <summary>
    /// Indexed by map id; GameInfoDb gives each season its MapId.
    /// </summary>
    public MapData[] Maps;

    [HideInInspector]
    public int CurrentMapId;

    public MapData CurrentMap { get { return Maps[CurrentMapId]; } }

    protected override void Awake()
    {
        base.Awake();
        Link.MainMapHandel = this;
        // Swipes and map buttons read the level menu, so it exists, hidden, from the start.
        if (Menu<LevelMenu>.Instance == null)
        {
            MenuManager.Instance.CreateInstance<LevelMenu>();
            Menu<LevelMenu>.Instance.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        MenuManager.Instance.Cloud.OpenCloud();
    }

    public void MapInitialSatrt()
    {
        var game = GameManager.Profile.Game;
        bool newSeason = game.LastSeenSeasonId < game.SeasonId;
        // Example: LastSeenSeasonId 2 and SeasonId 3 open season 2's map on season 2, then move on
        // to season 3's button, or ready the next map when season 3 has no button on this one.
        int shownSeason = newSeason ? game.SeasonId - 1 : game.SeasonId;

        ShowMap(GameManager.GameInfoDb.Seasons[shownSeason].MapId);

        foreach (var map in Maps)
        {
            foreach (var seasonBtn in map.seasonbuttonList)
            {
                if (seasonBtn.seasonId < game.SeasonId)
                    seasonBtn.UnLockSeason();
                else if (seasonBtn.seasonId == game.SeasonId)
                    seasonBtn.CurrentSeason();
                else
                    seasonBtn.LockSeason();
            }
        }

        CurrentMap.FirstSetToSeason(FindSeasonButton(CurrentMap, shownSeason));

        if (newSeason)
        {
            var nextBtn = FindSeasonButton(CurrentMap, game.SeasonId);
            if (nextBtn != null)
                CurrentMap.AutomaticMoveToNext(System.Array.IndexOf(CurrentMap.seasonbuttonList, nextBtn));
            else
                CurrentMap.ReadyForNextMap();

            // Saved only after the move starts, so if the app stops before this line the animation
            // plays again next time.
            game.LastSeenSeasonId = game.SeasonId;
            GameManager.SaveUserProfile();
        }
    }

    /// <summary>
    /// Linear search; gives null when the map has no button for that season.
    /// </summary>
    private SeasonButton FindSeasonButton(MapData map, int seasonId)
    {
        foreach (var seasonBtn in map.seasonbuttonList)
        {
            if (seasonBtn.seasonId == seasonId)
                return seasonBtn;
        }
        return null;
    }

    private void ShowMap(int mapId)
    {
        CurrentMapId = mapId;
        for (int i = 0; i < Maps.Length; i++)
            Maps[i].gameObject.SetActive(i == mapId);

        // The arrows hide at either end, and the next-map button image follows BoolCanGoNExtMap.
        CurrentMap.NextMapButton.SetActive(mapId < Maps.Length - 1);
        CurrentMap.PreviousMapButton.SetActive(mapId > 0);
        CurrentMap.NextMapBtnImg(CurrentMap.BoolCanGoNExtMap());
    }

    public void NextMap()
    {
        if (CurrentMapId >= Maps.Length - 1)
            return;

        ShowMap(CurrentMapId + 1);
        var seasonBtn = FindSeasonButton(CurrentMap, GameManager.Profile.Game.SeasonId);
        // Lands on the profile's current season if this map has it, else on the map's first
        // season; going back always lands on the last one.
        CurrentMap.FirstSetToSeason(seasonBtn != null ? seasonBtn : CurrentMap.seasonbuttonList[0]);
    }

    public void PreviousMap()
    {
        if (CurrentMapId <= 0)
            return;

        ShowMap(CurrentMapId - 1);
        CurrentMap.FirstSetToSeason(CurrentMap.seasonbuttonList[CurrentMap.seasonbuttonList.Length - 1]);
    }

    public void ShowFinishGame()
    {
        Link.DialogBox.Show("تبریک! همه مراحل بازی را تمام کردید.>مراحل جدید به زودی اضافه می شوند.".FaConvertWithLine(), DialogBoxTypeEnum.Message);
    }

    public override void OnBackPressed()
    {
        if (Menu<LevelMenu>.Instance.AnimateRun)
            return;

        MenuManager.Instance.Cloud.MapExit = true;
        MenuManager.Instance.Cloud.CloseCloud();
    }
}
