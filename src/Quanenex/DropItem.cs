/*
 * Spawns short-lived tappable pickups during battle: coins, gems and five one-shot effects on
 * player or enemy characters. ShowDropItem rolls the drop chance and a kind, rolling again when
 * the stage disables that kind or its cap is reached, and showDropInFreeSlot puts the drop in the
 * first inactive pooled slot, wiring its button to the kind's handler. Each slot keeps its running
 * hide coroutine in myProcess; a tap's handler applies the effect and swaps that coroutine for a
 * shorter one, and either coroutine ends by deactivating the slot for reuse. Initialize, run from
 * Start, loads stage settings and resets the counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

namespace Quanenex
{
	/// <summary>
	/// One pooled drop: an active parent marks the slot as in use, and myProcess holds the
	/// coroutine currently set to hide it, so a tap handler can stop that exact run.
	/// </summary>
	[System.Serializable]
    public class dropItemObject{		
		public GameObject parent;
		public Button theButton; 
		public Animator anim;
		public Image icon;

		[HideInInspector]
		public IEnumerator myProcess;
	}
    public class DropItem : BaseClass
    {
        /// <summary>
        /// These fields are filled by Initialize from the stage data; the Show values cap how many
        /// coin and gem drops appear per Initialize, and the bool flags allow each buff kind.
        /// </summary>
        [HideInInspector]
        public bool DropCoin;

        [HideInInspector]
        public  int CoinMin;

        [HideInInspector]
        public  int CoinMax;

        [HideInInspector]
        public  int CoinShow;


        [HideInInspector]
        public  bool DropGem;

        [HideInInspector]
        public  int GemMin;

        [HideInInspector]
        public  int GemMax;

        [HideInInspector]
        public  int GemShow;


        [HideInInspector]
        public  bool DropBuffHeal;


        [HideInInspector]
        public  bool DropBuffIncreaseDamage;


        [HideInInspector]
        public  bool DropBuffStunEnemies;


        [HideInInspector]
        public  bool DropBuffReduceDamageEnemies;


        [HideInInspector]
        public  bool DropBuffSlowDownMove;

        /// <summary>
        /// Seconds an untapped drop stays before its reset animation; the slot turns off 1.5 s
        /// after that, so 6.5 s in all with the default.
        /// </summary>
        public float delayToDestroy = 5;
        /// <summary>
        /// The same wait after a tap; with the defaults the slot turns off 3 s after it is tapped.
        /// </summary>
        public float delayClickDestroy= 1.5f;
        /// <summary>
        /// Chance per call, from 0 to 1, that a drop appears.
        /// </summary>
        public float chanceDrop = 0.3f;
        /// <summary>
        /// Its size limits how many drops can be on screen at once, since showDropInFreeSlot only
        /// takes a slot whose parent is inactive.
        /// </summary>
        public List<dropItemObject> DropItems = new List<dropItemObject>();


        /// <summary>
        /// Label colors and icons are picked per kind in showDropInFreeSlot: 0 coin, 1 gem, 2 heal,
        /// 3 team damage up, 4 stun, 5 enemy damage down, 6 slow.
        /// </summary>
        public Color coinColor;
        public Color gemColor;
        public Color HealTemenColor;
        public Color IncreaseDamageTemenColor;
        public Color DecreaseDamageMusuhColor;
        public Color SlowDownMusuhColor;
        public Color StunMusuhColor;
        public Sprite coinImage;
        public Sprite gemImage;
        public Sprite BuffHealImage;
        public Sprite BuffIncreaseDamageImage;
        public Sprite BuffStunEnemiesImage;
        public Sprite BuffReduceDamageEnemiesImage;
        public Sprite BuffSlowDownEnemiesImage;

        /// <summary>
        /// Coins and gems shown since the last Initialize, checked against CoinShow and GemShow.
        /// </summary>
        private int coinShowed;
        private int gemShowed;
        /// <summary>
        /// Should run before ShowDropItem so the caps and flags come from the current stage; with
        /// every flag false and both caps zero, each pick is blocked and nothing ever appears.
        /// </summary>
        public void Initialize()
        {
            // Resetting the counters here starts each stage's caps from zero.
            coinShowed=0;
            gemShowed=0;

            DropCoin= Loading.BattleBridgeData.BattleStageData.DropCoin;
            
            CoinMin=Loading.BattleBridgeData.BattleStageData.CoinMin;

            CoinMax=Loading.BattleBridgeData.BattleStageData.CoinMax;

            CoinShow=Loading.BattleBridgeData.BattleStageData.CoinShow;

            DropGem= Loading.BattleBridgeData.BattleStageData.DropGem;
            
            GemMin=Loading.BattleBridgeData.BattleStageData.GemMin;

            GemMax=Loading.BattleBridgeData.BattleStageData.GemMax;

            GemShow=Loading.BattleBridgeData.BattleStageData.GemShow;

            DropBuffHeal= Loading.BattleBridgeData.BattleStageData.DropBuffHeal;
            
            DropBuffIncreaseDamage=Loading.BattleBridgeData.BattleStageData.DropBuffIncreaseDamage;

            DropBuffStunEnemies=Loading.BattleBridgeData.BattleStageData.DropBuffStunEnemies;

            DropBuffReduceDamageEnemies=Loading.BattleBridgeData.BattleStageData.DropBuffReduceDamageEnemies;

            DropBuffSlowDownMove=Loading.BattleBridgeData.BattleStageData.DropBuffSlowDownMove;

        }
        void Start()
        {
           Initialize();
        }

        /// <summary>
        /// Random.value lies in 0..1, so with chanceDrop 0.3 about three calls in ten pass. The int
        /// Random.Range(0, 7) gives 0 to 6, one number per kind.
        /// </summary>
        public void ShowDropItem(Vector2 DropPosition)
        {
            float dropChance = UnityEngine.Random.value;
            if (dropChance <= chanceDrop)
            {
                int itemIndex = UnityEngine.Random.Range(0, 7);
                if (itemIndex == 0)
                {
                    if (coinShowed < CoinShow)
                    {
                        coinShowed += 1;
                        showDropInFreeSlot(DropPosition,0);
                    }
                    else
                    {
                        // A blocked kind calls ShowDropItem again, which rolls the drop chance
                        // afresh, so the retry shows something only with chance chanceDrop; with
                        // 0.3, a coin pick past its cap leads to a drop just 30% of the time and
                        // otherwise to none.
                        ShowDropItem(DropPosition);
                    }
                }
                else if (itemIndex == 1)
                {
                    if (gemShowed < GemShow)
                    {
                        gemShowed += 1;
                        showDropInFreeSlot(DropPosition,1);
                    }
                    else
                    {
                        ShowDropItem(DropPosition);
                    }
                }
                else if (itemIndex == 2)
                {
                    if (DropBuffHeal)
                    {
                        showDropInFreeSlot(DropPosition,2);
                    }
                    else
                    {
                        ShowDropItem(DropPosition);
                    }
                }
                else if (itemIndex == 3)
                {
                    if (DropBuffIncreaseDamage)
                    {
                        showDropInFreeSlot(DropPosition,3);
                    }
                    else
                    {
                        ShowDropItem(DropPosition);
                    }
                }
                else if (itemIndex == 4)
                {
                    if (DropBuffStunEnemies)
                    {
                        showDropInFreeSlot(DropPosition,4);
                    }
                    else
                    {
                        ShowDropItem(DropPosition);
                    }
                }
                else if (itemIndex == 5)
                {
                    if (DropBuffReduceDamageEnemies)
                    {
                        showDropInFreeSlot(DropPosition,5);
                    }
                    else
                    {
                        ShowDropItem(DropPosition);
                    }
                }
                else if (itemIndex == 6)
                {
                    if (DropBuffSlowDownMove)
                    {
                        showDropInFreeSlot(DropPosition,6);
                    }
                    else
                    {
                        ShowDropItem(DropPosition);
                    }
                }
                else
                {
                    ShowDropItem(DropPosition);
                }
            }
        }
        /// <summary>
        /// Scans the pool in order and uses only the first slot whose parent is inactive in the
        /// hierarchy; when every slot is active the loop ends without showing anything. id picks
        /// the kind, using the numbering given for the colors.
        /// </summary>
        public void showDropInFreeSlot(Vector2 pos,int id)
        {
			// index is the slot's position in DropItems, which each handler and coroutine uses to
			// reach the slot's animator and myProcess.
			int index = 0;
            for(int i = 0; i < DropItems.Count; i++)
            {
				index = i;
                if (!DropItems[i].parent.activeInHierarchy)
                {
                    // The slot is still inactive here, so its label is found with inactive
                    // objects included.
                    if (id == 0)
                    {
                        // Listeners from the slot's previous use are cleared first, so a tap
                        // cannot also run an older handler.
                        DropItems[i].theButton.onClick.RemoveAllListeners();
                        DropItems[i].theButton.onClick.AddListener(() =>addCoin(DropItems[i].theButton,DropItems[i].parent,index));
                        DropItems[i].theButton.GetComponentInChildren<Text>(true).color = coinColor;
                        DropItems[i].icon.sprite = coinImage;
                        
                    }
                    else if (id == 1)
                    {
                        DropItems[i].theButton.onClick.RemoveAllListeners();
                        DropItems[i].theButton.onClick.AddListener(() =>addGem(DropItems[i].theButton,DropItems[i].parent,index));
                        DropItems[i].theButton.GetComponentInChildren<Text>(true).color = gemColor;
                        DropItems[i].icon.sprite = gemImage;


                    }
                    else if (id == 2)
                    {
                        DropItems[i].theButton.onClick.RemoveAllListeners();
                        DropItems[i].theButton.onClick.AddListener(() =>GiveTeamHealth(DropItems[i].theButton,DropItems[i].parent,index));
                        DropItems[i].theButton.GetComponentInChildren<Text>(true).color = HealTemenColor;
                        DropItems[i].icon.sprite = BuffHealImage;


                    }
                    else if (id == 3)
                    {
                        DropItems[i].theButton.onClick.RemoveAllListeners();
                        DropItems[i].theButton.onClick.AddListener(() =>IncreaseTeamDamage(DropItems[i].theButton,DropItems[i].parent,index));
                        DropItems[i].theButton.GetComponentInChildren<Text>(true).color = IncreaseDamageTemenColor;
                        DropItems[i].icon.sprite = BuffIncreaseDamageImage;

                    }
                    else if (id == 4)
                    {
                        DropItems[i].theButton.onClick.RemoveAllListeners();
                        DropItems[i].theButton.onClick.AddListener(() =>StunEnemy(DropItems[i].theButton,DropItems[i].parent,index));
                        DropItems[i].theButton.GetComponentInChildren<Text>(true).color = StunMusuhColor;
                        DropItems[i].icon.sprite = BuffStunEnemiesImage;


                    }
                    else if (id == 5)
                    {
                        DropItems[i].theButton.onClick.RemoveAllListeners();
                        DropItems[i].theButton.onClick.AddListener(() =>DecreaseEnemyDamage(DropItems[i].theButton,DropItems[i].parent,index));
                        DropItems[i].theButton.GetComponentInChildren<Text>(true).color = DecreaseDamageMusuhColor;
                        DropItems[i].icon.sprite = BuffReduceDamageEnemiesImage;

                    }
                    else if (id == 6)
                    {
                        DropItems[i].theButton.onClick.RemoveAllListeners();
                        DropItems[i].theButton.onClick.AddListener(() =>SlowDownenemy(DropItems[i].theButton,DropItems[i].parent,index));
                        DropItems[i].theButton.GetComponentInChildren<Text>(true).color = SlowDownMusuhColor;
                        DropItems[i].icon.sprite = BuffSlowDownEnemiesImage;


                    }
                    // A drop pays once: its first tap takes the listeners off.
                    DropItems[i].theButton.onClick.AddListener(DropItems[i].theButton.onClick.RemoveAllListeners);
                    DropItems[i].parent.transform.position = pos;
                    DropItems[i].parent.SetActive(true);
                    DropItems[i].anim.SetTrigger("show");
                    // The coroutine is stored before it starts so a tap handler can stop this run;
                    // the break below keeps each drop to one slot.
                    DropItems[i].myProcess = HideButton(DropItems[i].theButton, delayToDestroy,DropItems[i].parent,index);
                    StartCoroutine(DropItems[i].myProcess);
                    break;
                }
            }
        }
        /// <summary>
        /// Coin tap handler: grants the rolled amount through Inventory.AddCoins, shows it as "+n"
        /// on the label, then swaps the slot's untapped timer for the shorter disablethisButton
        /// one.
        /// </summary>
        public void addCoin(Button but,GameObject parent,int index)
        {
            // The int Random.Range excludes its upper bound, so CoinMax + 1 lets 5..10 give 5 to 10.
            int coinBonus = UnityEngine.Random.Range(CoinMin, CoinMax + 1);
            Inventory.AddCoins(coinBonus, true);
            but.GetComponentInChildren<Text>().text = "+" + coinBonus.ToString();
            // Parent and button are both set to the button's current position, so the slot's
            // origin follows the button before the "clicked" animation plays.
            Vector2 posi = but.transform.position;
            parent.transform.position = posi;
            but.transform.position = posi;
			DropItems[index].anim.SetTrigger("clicked");
            // Stopping the untapped timer keeps it from resetting or turning off the slot part-way
            // through the click animation; the new coroutine goes into the same field so a later
            // stop still finds it.
            StopCoroutine(DropItems[index].myProcess);
			DropItems[index].myProcess = disablethisButton(parent,but,index);
			StartCoroutine(DropItems[index].myProcess);
        }

        /// <summary>
        /// Same flow as addCoin, granting gems through Inventory.AddGems.
        /// </summary>
        public void addGem(Button but,GameObject parent,int index)
        {
            // Same exclusive upper bound, so GemMax + 1 lets GemMax itself be granted.
            int gemBonus = UnityEngine.Random.Range(GemMin, GemMax + 1);
            Inventory.AddGems(gemBonus, true);
            but.GetComponentInChildren<Text>().text = "+" + gemBonus.ToString();
            Vector2 posi = but.transform.position;
            parent.transform.position = posi;
            but.transform.position = posi;
			DropItems[index].anim.SetTrigger("clicked");
            StopCoroutine(DropItems[index].myProcess);
			DropItems[index].myProcess = disablethisButton(parent,but,index);
			StartCoroutine(DropItems[index].myProcess);
        }

        /// <summary>
        /// Calls setStun(2) on each enemy in Battle.InstantiatedEnemyCharacter at tap time, so
        /// enemies added later are not affected; the rest follows addCoin.
        /// </summary>
        public void StunEnemy(Button but,GameObject parent,int index)
        {
            for (int j = 0; j < Battle.InstantiatedEnemyCharacter.Count; j++)
            {
                Battle.InstantiatedEnemyCharacter[j].setStun(2);
            }
            but.GetComponentInChildren<Text>().text = "Enemy Stuned";
            Vector2 posi = but.transform.position;
            parent.transform.position = posi;
            but.transform.position = posi;
			DropItems[index].anim.SetTrigger("clicked");
            StopCoroutine(DropItems[index].myProcess);
			DropItems[index].myProcess = disablethisButton(parent,but,index);
			StartCoroutine(DropItems[index].myProcess);
        }
        /// <summary>
        /// Each enemy gets its own SlowParameter with timer 4 and percentage 0.5, so no two enemies
        /// share one object.
        /// </summary>
        public void SlowDownenemy(Button but,GameObject parent,int index)
        {
            for (int j = 0; j < Battle.InstantiatedEnemyCharacter.Count; j++)
            {
                SlowParameter Slow = new SlowParameter();
                Slow.timer = 4f;
                Slow.percentage = 0.5f;
                Battle.InstantiatedEnemyCharacter[j].setSlowDown(Slow);
            }
            but.GetComponentInChildren<Text>().text = "Enemy Slowed";
            Vector2 posi = but.transform.position;
            parent.transform.position = posi;
            but.transform.position = posi;
			DropItems[index].anim.SetTrigger("clicked");
            StopCoroutine(DropItems[index].myProcess);
			DropItems[index].myProcess = disablethisButton(parent,but,index);
			StartCoroutine(DropItems[index].myProcess);
        }
        /// <summary>
        /// Each player character gets setDamageModifier(5, 0.3f, true); DecreaseEnemyDamage below
        /// passes (5, 0.5f, false) to enemies instead.
        /// </summary>
        public void IncreaseTeamDamage(Button but,GameObject parent,int index)
        {
            for (int j = 0; j < Battle.InstantiatedPlayerCharacter.Count; j++)
            {
                Battle.InstantiatedPlayerCharacter[j].setDamageModifier(5, 0.3f, true);
            }
            but.GetComponentInChildren<Text>().text = "Team Damage Increased";
            Vector2 posi = but.transform.position;
            parent.transform.position = posi;
            but.transform.position = posi;
			DropItems[index].anim.SetTrigger("clicked");
            StopCoroutine(DropItems[index].myProcess);
			DropItems[index].myProcess = disablethisButton(parent,but,index);
			StartCoroutine(DropItems[index].myProcess);
        }
        public void DecreaseEnemyDamage(Button but,GameObject parent,int index)
        {
            for (int j = 0; j < Battle.InstantiatedEnemyCharacter.Count; j++)
            {
                Battle.InstantiatedEnemyCharacter[j].setDamageModifier(5, 0.5f, false);
            }
            but.GetComponentInChildren<Text>().text = "Enemy Damage Decreased";
            Vector2 posi = but.transform.position;
            parent.transform.position = posi;
            but.transform.position = posi;
			DropItems[index].anim.SetTrigger("clicked");
            StopCoroutine(DropItems[index].myProcess);
			DropItems[index].myProcess = disablethisButton(parent,but,index);
			StartCoroutine(DropItems[index].myProcess);
        }
        /// <summary>
        /// setHealth receives half of each character's StartingHealth, so a StartingHealth of 200
        /// gives setHealth(100).
        /// </summary>
        public void GiveTeamHealth(Button but,GameObject parent,int index)
        {
            for (int j = 0; j < Battle.InstantiatedPlayerCharacter.Count; j++)
            {
                float hpIncreases = Battle.InstantiatedPlayerCharacter[j].StartingHealth * 0.5f;
                Battle.InstantiatedPlayerCharacter[j].setHealth(hpIncreases);
            }
            but.GetComponentInChildren<Text>().text = "50% Team Health Increase";
            Vector2 posi = but.transform.position;
            parent.transform.position = posi;
            but.transform.position = posi;
			DropItems[index].anim.SetTrigger("clicked");
            StopCoroutine(DropItems[index].myProcess);
			DropItems[index].myProcess = disablethisButton(parent,but,index);
			StartCoroutine(DropItems[index].myProcess);
        }
        /// <summary>
        /// Untapped path: waits duration (delayToDestroy), sets "reset", waits a fixed 1.5 s for
        /// that animation, then deactivates the parent, which frees the slot for
        /// showDropInFreeSlot.
        /// </summary>
        IEnumerator HideButton(Button theButton, float duration,GameObject parent,int index)
        {
            yield return new WaitForSeconds(duration);
            DropItems[index].anim.SetTrigger("reset");
            yield return new WaitForSeconds(1.5f);
            parent.SetActive(false);
            StopCoroutine(DropItems[index].myProcess);
        }
        /// <summary>
        /// Tapped path: the same steps as HideButton, except that the first wait is
        /// delayClickDestroy.
        /// </summary>
        IEnumerator disablethisButton(GameObject parent,Button but,int index)
        {
            yield return new WaitForSeconds(delayClickDestroy);
            DropItems[index].anim.SetTrigger("reset");
            yield return new WaitForSeconds(1.5f);
            parent.SetActive(false);
            StopCoroutine(DropItems[index].myProcess);
        }

    }
}
