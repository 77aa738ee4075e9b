/*
 * Runs a clicker mining economy. Gold comes from clicks (ScoringPoints) and from once-per-second
 * auto-mining, up to a capacity. SellGold turns it into money (points), and the four buy methods
 * spend that money to raise upgrade levels from 0 to 5. All of this state is read from PlayerPrefs
 * once in Start and written back on every frame in Update. Update also refreshes the labels, sets
 * the capacity from the backpack level and clamps gold. The button handlers only change the
 * fields, and the next frame shows and saves the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiningMech : MonoBehaviour
{
    /// <summary>
    /// Money earned by selling gold and spent on upgrades, shown in Money and saved under "Money".
    /// </summary>
    private int points;
    /// <summary>
    /// Gold currently carried; Update clamps it so it never stays above goldLimit past the end of a
    /// frame.
    /// </summary>
    private int gold;
    /// <summary>
    /// Carrying capacity; Update overwrites it every frame from BackpackMastery, so the loaded
    /// value only lasts until the first frame.
    /// </summary>
    private int goldLimit;
    
    /// <summary>
    /// Upgrade levels are meant to stay in 0..5. The buy methods only act on levels 0 to 4, so 5 is
    /// the cap and is labelled "Maxed".
    /// </summary>
    private int MiningPowMastery;
    private int AutoMineMastery;
    private int BackpackMastery;
    private int GoldValueMastery;
    
    public Text Money;
    public Text Gold;

    public Text MiningPowUpdateLevel;
    public Text MPCost;
    public Text AMUpdateLevel;
    public Text AMCost;
    public Text BPUpdateLevel;
    public Text BPCost;
    public Text GVUpdateLevel;
    public Text GVCost;

    public AudioSource BuySound;
    public AudioSource SellSound;

    public GameObject HomePage;
    public GameObject UpdatePage;

    /// <summary>
    /// Seconds gathered toward the next auto-mine payout; it only advances while AutoMineMastery is
    /// above 0.
    /// </summary>
    private float timer;
    
    void Start()
    {
        // Sources set in the inspector stay; an empty field takes this object's own source.
        if (BuySound == null)
        {
            BuySound = GetComponent<AudioSource>();
        }
        if (SellSound == null)
        {
            SellSound = GetComponent<AudioSource>();
        }
        
        // GetInt returns 0 for a missing key, so a new save starts with no money, no gold and
        // every level at 0. goldLimit is then 0 until Update sets it to 100.
        points = PlayerPrefs.GetInt("Money");
        gold= PlayerPrefs.GetInt("Gold");
        goldLimit = PlayerPrefs.GetInt("GoldLimit");

        //UPDATE PREFS
        MiningPowMastery = PlayerPrefs.GetInt("MiningPowMastery");
        AutoMineMastery = PlayerPrefs.GetInt("AutoMineMastery");
        BackpackMastery = PlayerPrefs.GetInt("BackpackMastery");
        GoldValueMastery = PlayerPrefs.GetInt("GoldValueMastery");
        
        // Always opens on the home page, with exactly one of the two pages active.
        HomePage.SetActive(true);
        UpdatePage.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        Money.text = points.ToString();
        Gold.text = gold + "/" + goldLimit;

        // Saving on every frame means no separate save step is needed; any change made by a button
        // is stored one frame later.
        PlayerPrefs.SetInt("Money", points);
        PlayerPrefs.SetInt("Gold", gold);
        PlayerPrefs.SetInt("GoldLimit", goldLimit);
        
        MiningPowUpdateLevel.text = "Update Level: " + MiningPowMastery;
        AMUpdateLevel.text = "Update Level: " + AutoMineMastery;
        BPUpdateLevel.text = "Update Level: " + BackpackMastery;
        GVUpdateLevel.text = "Update Level: " + GoldValueMastery;
       
        PlayerPrefs.SetInt("MiningPowMastery", MiningPowMastery);
        PlayerPrefs.SetInt("AutoMineMastery", AutoMineMastery);
        PlayerPrefs.SetInt("BackpackMastery", BackpackMastery);
        PlayerPrefs.SetInt("GoldValueMastery", GoldValueMastery);
        
        // These cost labels must match the prices checked in MiningPowBuy, AutoMineBuy,
        // BackPackBuy and GoldValueBuy. A level outside 0..5 matches no case and leaves the label
        // unchanged.
        switch (MiningPowMastery)
        {
            case 0:
                MPCost.text = "Cost: 50$";
                break;
            
            case 1:
                MPCost.text = "Cost: 200$";
                break;
            
            case 2:
                MPCost.text = "Cost: 1000$";
                break;
            
            case 3:
                MPCost.text = "Cost: 1500$";
                break;
            
            case 4:
                MPCost.text = "Cost: 2500$";
                break;
            
            case 5:
                MPCost.text = "Maxed";
                break;
        }
       
        switch (AutoMineMastery)
        {
            case 0:
                AMCost.text = "Cost: 100$";
                break;
            
            case 1:
                AMCost.text = "Cost: 500$";
                break;
            
            case 2:
                AMCost.text = "Cost: 750$";
                break;
            
            case 3:
                AMCost.text = "Cost: 1200$";
                break;

            case 4:
                AMCost.text = "Cost: 1800$";
                break;
            
            case 5:
                AMCost.text = "Maxed";
                break;
            
        }
        
        // Capacity follows the backpack level: 0→100, 1→200, 2→400, 3→600, 4→800, 5→1000. A
        // purchase therefore takes effect on the next frame.
        switch (BackpackMastery)
        {
            case 0:
                BPCost.text = "Cost: 200$";
                goldLimit = 100;
                break;
            
            case 1:
                BPCost.text = "Cost: 400$";
                goldLimit = 200;
                break;
            
            case 2:
                BPCost.text = "Cost: 600$";
                goldLimit = 400;
                break;
            
            case 3:
                BPCost.text = "Cost: 800$";
                goldLimit = 600;
                break;

            case 4:
                BPCost.text = "Cost: 1000$";
                goldLimit = 800;
                break;

            case 5:
                BPCost.text = "Maxed";
                goldLimit = 1000;
                break;
        }

        switch (GoldValueMastery)
        {
            case 0:
                GVCost.text = "Cost: 1000$";
                break;
            
            case 1:
                GVCost.text = "Cost: 2000$";
                break;
            
            case 2:
                GVCost.text = "Cost: 3000$";
                break;
            
            case 3:
                GVCost.text = "Cost: 4000$";
                break;
            
            case 4:
                GVCost.text = "Cost: 5000$";
                break;
            
            case 5:
                GVCost.text = "Maxed";
                break;
        }

        // Time.deltaTime is scaled by Time.timeScale, so auto-mining halts while timeScale is 0.
        if (AutoMineMastery > 0)
        {
            timer += Time.deltaTime;
            if(timer >= 1)
            {
                // Each payout adds twice the level, for example level 3 adds 6 gold per second.
                // Unlike clicks, it ignores the capacity here and relies on the clamp below.
                switch (AutoMineMastery)
                {
                    case 1:
                        gold += 2; 
                        break;
                    
                    case 2:
                        gold += 4; 
                        break;
                    
                    case 3:
                        gold += 6; 
                        break;
                    
                    case 4:
                        gold += 8; 
                        break;
                    
                    case 5:
                        gold += 10; 
                        break;
                }

                // Resetting to 0 rather than subtracting 1 drops the fraction of a second past the
                // threshold.
                timer = 0;
            }
        }

        // Catches overshoot from clicks and auto-mining. For example, gold 95 with limit 100 plus
        // a level-5 click of 10 gives 105, which is cut back to 100.
        if (gold > goldLimit)
        {
            gold = goldLimit;
        }
    }

    public void ScoringPoints()
    {
        // The check only blocks clicks when already full. A click below the limit can still
        // overshoot and is trimmed in Update.
        if (gold < goldLimit)
        {
            // Gold per click by level: 1, 2, 4, 6, 8, 10.
            switch (MiningPowMastery)
            {
                case 0:
                    gold += 1;
                    break;
           
                case 1:
                    gold += 2;
                    break;
            
                case 2:
                    gold += 4;
                    break;
            
                case 3:
                    gold += 6;
                    break;
            
                case 4:
                    gold += 8;
                    break;
            
                case 5:
                    gold += 10;
                    break;
            }
        }
    }
    
    /// <summary>
    /// Each buy method follows the same pattern. It looks up the price for the current level and
    /// does nothing if money falls short. Otherwise it plays BuySound, raises the level by one and
    /// deducts the price. At level 5 no case matches, so nothing happens.
    /// </summary>
    public void MiningPowBuy() 
    {
        switch (MiningPowMastery)
        {
            case 0:
                if (points >= 50)
                {
                    BuySound.Play();
                    MiningPowMastery += 1;
                    points -= 50;
                }
                break;
            
            case 1:
                if (points >= 200)
                {
                    BuySound.Play();
                    MiningPowMastery += 1;
                    points -= 200;
                }
                break;
                
            case 2:
                if (points >= 1000)
                {
                    BuySound.Play();
                    MiningPowMastery += 1;
                    points -= 1000;
                }
                break;
            
            case 3:
                if (points >= 1500)
                {
                    BuySound.Play();
                    MiningPowMastery += 1;
                    points -= 1500;
                }
                break;
            
            case 4:
                if (points >= 2500)
                {
                    BuySound.Play();
                    MiningPowMastery += 1;
                    points -= 2500;
                }
                break;
        }
    }

    /// <summary>
    /// Prices for levels 0..4 are 100, 500, 750, 1200 and 1800.
    /// </summary>
    public void AutoMineBuy()
    {
        switch (AutoMineMastery)
        {
            case 0:
                if (points >= 100)
                {
                    BuySound.Play();
                    AutoMineMastery += 1;
                    points -= 100;
                }
                break;
            
            case 1:
                if (points >= 500)
                {
                    BuySound.Play();
                    AutoMineMastery += 1;
                    points -= 500;
                }
                break;
            
            case 2:
                if (points >= 750)
                {
                    BuySound.Play();
                    AutoMineMastery += 1;
                    points -= 750;
                }
                break;
            
            case 3:
                if (points >= 1200)
                {
                    BuySound.Play();
                    AutoMineMastery += 1;
                    points -= 1200;
                }
                break;
            
            case 4:
                if (points >= 1800)
                {
                    BuySound.Play();
                    AutoMineMastery += 1;
                    points -= 1800;
                }
                break;
        }
    }
    
    /// <summary>
    /// Prices are 200, 400, 600, 800 and 1000. The larger goldLimit only appears when Update next
    /// runs.
    /// </summary>
    public void BackPackBuy()
    {
        switch (BackpackMastery)
        {
            case 0:
                if(points >= 200)
                {
                    BuySound.Play();
                    BackpackMastery += 1;
                    points -= 200;
                }
                break;
            
            case 1:
                if(points >= 400)
                {
                    BuySound.Play();
                    BackpackMastery += 1;
                    points -= 400;
                }
                break;
            
            case 2:
                if(points >= 600)
                {
                    BuySound.Play();
                    BackpackMastery += 1;
                    points -= 600;
                }
                break;
            
            case 3:
                if(points >= 800)
                {
                    BuySound.Play();
                    BackpackMastery += 1;
                    points -= 800;
                }
                break;
            
            case 4:
                if(points >= 1000)
                {
                    BuySound.Play();
                    BackpackMastery += 1;
                    points -= 1000;
                }
                break;
        }
    }
    
    /// <summary>
    /// Prices are 1000 to 5000 in steps of 1000. Each level raises the sale multiplier in SellGold
    /// by one.
    /// </summary>
    public void GoldValueBuy()
    {
        switch (GoldValueMastery)
        {
            case 0:
                if(points >= 1000)
                {
                    BuySound.Play();
                    GoldValueMastery += 1;
                    points -= 1000;
                }
                break;
            
            case 1:
                if(points >= 2000)
                {
                    BuySound.Play();
                    GoldValueMastery += 1;
                    points -= 2000;
                }
                break;
            
            case 2:
                if(points >= 3000)
                {
                    BuySound.Play();
                    GoldValueMastery += 1;
                    points -= 3000;
                }
                break;
            
            case 3:
                if(points >= 4000)
                {
                    BuySound.Play();
                    GoldValueMastery += 1;
                    points -= 4000;
                }
                break;
            
            case 4:
                if(points >= 5000)
                {
                    BuySound.Play();
                    GoldValueMastery += 1;
                    points -= 5000;
                }
                break;
        }
    }

    /// <summary>
    /// Plays SellSound even when there is no gold to sell.
    /// </summary>
    public void SellGold()
    {
        SellSound.Play();
        // Money gained is gold × (level + 1). For example, 50 gold at level 2 gives 150.
        switch (GoldValueMastery)
        {
            case 0:
                points += gold;
                break;
        
            case 1:
                points += gold*2;
                break;
        
            case 2:
                points += gold*3;
                break;
        
            case 3:
                points += gold*4;
                break;
        
            case 4:
                points += gold*5;
                break;
            
            case 5:
                points += gold*6;
                break;
      
        }
        // Empties the load whatever the level, including a level outside 0..5 that added nothing.
        gold = 0;
    }

    /// <summary>
    /// Switches between the two pages; keep exactly one active.
    /// </summary>
    public void HandleHomePage()
    {
        HomePage.SetActive(true);
        UpdatePage.SetActive(false);
    }

    public void HandleUpdatePage()
    {
        HomePage.SetActive(false);
        UpdatePage.SetActive(true);
    }
}
