/*
 * Shows the visible achievements as a scrollable grid, with finished entries first, and runs the
 * claim flow. Clicking a row's claim button logs a metric, remembers the entry index, shows and
 * plays the treasure chest and hides this list. When the chest's DisableOnFinishAnimation raises
 * OnEndAnim, the view raises onSuccessClaim with the entry's reward details and then has the
 * manager claim the entry. Init must supply the manager before the list is shown, because OnEnable
 * rebuilds the rows from it.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace aswangapocalypse
{
    public class AchievementView : View
    {
        private IAchievementManager achievementManager;
        public GameObject achievementGO;
        public UIGrid parentGrid;
        public Animator treasureChest;
        public delegate void OnAchievementEvent(int price, string achievementName, string url, bool isBitCoinAchievement);
        event OnAchievementEvent successClaimHandler;
        public event OnAchievementEvent onSuccessClaim
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                successClaimHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                successClaimHandler -= value;
            }
        }
        /// <summary>
        /// Index of the entry whose claim is in progress; OnEndAnim reads it back when the chest
        /// animation finishes.
        /// </summary>
        private int clickedId;
        public Signal<int> onClaimAchievement = new Signal<int>();

        [Inject]
        public IGameEventMetricsManager metricsManager { get; set; }
        
        void Start()
        {
            base.Start();

        }
        /// <summary>
        /// The rows are rebuilt each time the view is shown, so they reflect the latest counts and
        /// done states.
        /// </summary>
        void OnEnable()
        {
            DisplayItems();
            StartCoroutine(ForceCenterItem());
        }

        public void Init(IAchievementManager newAchievementManager)
        {
            achievementManager = newAchievementManager;
        }

        void OnDisable()
        {
            parentGrid.transform.localPosition = Vector3.zero;

        }
        private void DisplayItems()
        {
            for (int x = parentGrid.transform.childCount - 1; x >= 0; x--)
            {
                // Removes the rows left over from the last time the list was shown, from the end,
                // since each removal shifts the later rows down.
                Transform row = parentGrid.GetComponent<UIGrid>().GetChild(x);
                parentGrid.GetComponent<UIGrid>().RemoveChild(row);
                Destroy(row.gameObject);
            }
            // The first pass adds finished entries and the second adds unfinished ones, so
            // claimable rows come first. Hidden entries are skipped in both passes.
            for (int x = 0; x < achievementManager.GetAchievementCount(); x++)
            {
                if(achievementManager.GetAchievementDataByIndex(x).isHidden)
                {
                    continue;
                }
                if (achievementManager.GetAchievementDataByIndex(x).isDone)
                {
                    GameObject go = Instantiate(achievementGO);
                    go.transform.parent = parentGrid.transform;
                    go.transform.localScale = Vector3.one;
                    go.GetComponent<AchievementItemUI>().SetInfo(achievementManager.GetAchievementDataByIndex(x), x);
                    // OnClickItem treats the id it receives as the manager index.
                    go.GetComponent<AchievementItemUI>().onClickClaimBtn += OnClickItem;
                }
            }
            for (int x = 0; x < achievementManager.GetAchievementCount(); x++)
            {
                if (achievementManager.GetAchievementDataByIndex(x).isHidden)
                {
                    continue;
                }
                if (!achievementManager.GetAchievementDataByIndex(x).isDone)
                {
                    GameObject go = Instantiate(achievementGO);
                    go.transform.parent = parentGrid.transform;
                    go.transform.localScale = Vector3.one;
                    go.GetComponent<AchievementItemUI>().SetInfo(achievementManager.GetAchievementDataByIndex(x), x);
                    go.GetComponent<AchievementItemUI>().onClickClaimBtn += OnClickItem;
                }
            }
            Vector3 v = parentGrid.transform.localPosition;
            // Sets the grid to the negative of its parent's y plus 100, so a parent at y 250 puts
            // the grid at y -150.
            v.y = -1 * parentGrid.transform.parent.localPosition.y + 100;
            parentGrid.transform.localPosition = v;
            StartCoroutine(ForceCenterItem());
        }

        void OnClickItem(int id)
        {
            AchievementData ad = achievementManager.GetAchievementDataByIndex(id);
            metricsManager.RegisterActionByUser(GAME_EVENTS.CLAIM_ACHIEVEMENT, "CLAIM_ACHIEVEMENT",ad.price , string.Empty);            
            clickedId = id;
            // Subscribes just before playing; OnEndAnim unsubscribes, so each click gets exactly
            // one callback.
            treasureChest.GetComponent<DisableOnFinishAnimation>().OnEndAnim += OnEndAnim;
            treasureChest.transform.parent.gameObject.SetActive(true);
            treasureChest.Play("treasurechest");
            // Hiding the list calls OnDisable, and showing it again rebuilds the rows through
            // OnEnable.
            gameObject.SetActive(false);
          
            
        }

        void OnEndAnim()
        {
            // Unsubscribes first, so a later chest animation does not run this claim again.
            treasureChest.GetComponent<DisableOnFinishAnimation>().OnEndAnim -= OnEndAnim;
            if (successClaimHandler != null)
            {
                // Details are read before ClaimAchievement runs, so listeners get the price and
                // goal text of the level just completed, not the next one.
                successClaimHandler(achievementManager.GetAchievementDataByIndex(clickedId).price, achievementManager.GetAchievementDataByIndex(clickedId).description, achievementManager.GetAchievementURLByIndex(clickedId), achievementManager.GetAchievementDataByIndex(clickedId).isBitCoinAchievement);
            }
            achievementManager.ClaimAchievement(clickedId);

        }

        /// <summary>
        /// Destroyed rows are only removed at the end of the frame, so waiting one frame lets the
        /// top pivot and Reposition lay out just the new rows.
        /// </summary>
        IEnumerator ForceCenterItem()
        {
            yield return 0;
            parentGrid.transform.parent.GetComponent<UIScrollView>().contentPivot = UIWidget.Pivot.Top;
            parentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            parentGrid.pivot = UIWidget.Pivot.Top;
            parentGrid.Reposition();

        }
    }
}
