/*
 * Keeps task and achievement progress as integer counters in GameData and tells the in-level task
 * display when something changed. Game code calls the public static hooks when an event happens.
 * Most hooks write the same counter under the A, M and D key prefixes, and many also under L. Keys
 * are built as prefix + "Task" + task number + optional "ID" parts. Counters change in four ways:
 * added to a total, kept at the highest value, kept at the lowest value after a large seed, or
 * overwritten. Some hooks feed others: upgrades feed task 39, skill use feeds task 41 and level
 * appraisal feeds the streak in task 40.
 */
using UnityEngine;

/// <summary>
/// It derives from MonoBehaviour, but every member is static, so callers use the class name and
/// need no component instance. Between calls, the only state is what GameData holds.
/// </summary>
public class taskInterface : MonoBehaviour {

	/// <summary>
	/// This comma-separated list is split by the next initializer into 43 entries: "0" followed by
	/// six runs of seven IDs.
	/// </summary>
	private static string scenceIDString = "0,5000001,5000002,5000003,5000004,5000005,5000006,5000007,5010001,5010002,5010003,5010004,5010005,5010006,5010007,5020001,5020002,5020003,5020004,5020005,5020006,5020007,5030001,5030002,5030003,5030004,5030005,5030006,5030007,5040001,5040002,5040003,5040004,5040005,5040006,5040007,5050001,5050002,5050003,5050004,5050005,5050006,5050007";
	/// <summary>
	/// Static field initializers run in textual order, so this line must stay below scenceIDString.
	/// If it were moved above, Split would run on a null string and the type initializer would
	/// throw.
	/// </summary>
	private static string[] scenceIDStr = scenceIDString.Split(new char[]{','});
	/// <summary>
	/// Thirteen weapon IDs, each seven characters long, so a Substring(0,3) like the one in
	/// PassLevelTask works on any of them; for example, "2011000" gives "201".
	/// </summary>
	private static string[] weaponIDStr = new string[]{"2001000","2002000","2011000","2003000","2021000","2031000","2004000","2012000","2022000","2032000","2013000","2005000","2014000"};
	/// <summary>
	/// Twenty-eight skill IDs, each six characters long. That is long enough for the Substring(0,4)
	/// in UseSkillTask and the Substring(0,2) in SkillIntensiveTask; "702300" gives "7023" and "70"
	/// respectively.
	/// </summary>
	private static string[] skillIDStr = new string[]{"701000","701100","701200","701300","701400","701500","701600","702000","702100","702200","702300","702400","702500","703000","703100","703200","703300","703400","703500","704000","704100","704200","704300","704400","704500","705000","705100","705200"};

    /// <summary>
    /// Adds the amount to a running total per currency under all four prefixes, and nothing checks
    /// the sign, so a negative amount lowers the total. Example: a total of 150 with money 50
    /// becomes 200. In C#'s default unchecked context, a sum past int.MaxValue wraps to a negative
    /// number.
    /// </summary>
    public static void MoneyGetTask(string moneyID, int money) {
        GameData.SetInt("ATask8ID" + moneyID, GameData.GetInt("ATask8ID" + moneyID) + money);
        GameData.SetInt("MTask8ID" + moneyID, GameData.GetInt("MTask8ID" + moneyID) + money);
        GameData.SetInt("DTask8ID" + moneyID, GameData.GetInt("DTask8ID" + moneyID) + money);
        GameData.SetInt("LTask8ID" + moneyID, GameData.GetInt("LTask8ID" + moneyID) + money);
        newAchieve(8);
    }

    /// <summary>
    /// Each call adds exactly 1 to task 7 under all four prefixes, whatever was bought.
    /// </summary>
    public static void BuyBlessTask() {
        GameData.SetInt("ATask7", GameData.GetInt("ATask7") + 1);
        GameData.SetInt("MTask7", GameData.GetInt("MTask7") + 1);
        GameData.SetInt("DTask7", GameData.GetInt("DTask7") + 1);
        GameData.SetInt("LTask7", GameData.GetInt("LTask7") + 1);
        newAchieve(7);
    }

    /// <summary>
    /// Keeps the best combo: a prefix's value is replaced only when the new count is strictly
    /// higher. A run of 12 after a best of 15 leaves 15, and a run of 20 raises it to 20. Each
    /// prefix is compared on its own, so A, M, D and L can hold different bests.
    /// </summary>
    public static void DoubleHitTask(int doubleHit) {
        if (GameData.GetInt("ATask1") < doubleHit) {
            GameData.SetInt("ATask1", doubleHit);
        }
        if (GameData.GetInt("MTask1") < doubleHit) {
            GameData.SetInt("MTask1", doubleHit);
        }
        if (GameData.GetInt("DTask1") < doubleHit) {
            GameData.SetInt("DTask1", doubleHit);
        }
        if (GameData.GetInt("LTask1") < doubleHit) {
            GameData.SetInt("LTask1", doubleHit);
        }
        newAchieve(1);
    }

    /// <summary>
    /// Keeps the highest number of zombies hit by one skill use, both overall under ID0 and per
    /// skill, using the same strictly-higher rule as DoubleHitTask.
    /// </summary>
    public static void SkillHitZombieTask(string skillID, string zombieID, int zombieNum) {
        if (GameData.GetInt("ATask20ID0") < zombieNum) {
            GameData.SetInt("ATask20ID0", zombieNum);
        }
        if (GameData.GetInt("MTask20ID0") < zombieNum) {
            GameData.SetInt("MTask20ID0", zombieNum);
        }
        if (GameData.GetInt("DTask20ID0") < zombieNum) {
            GameData.SetInt("DTask20ID0", zombieNum);
        }
        if (GameData.GetInt("LTask20ID0") < zombieNum) {
            GameData.SetInt("LTask20ID0", zombieNum);
        }
        // The per-skill best is kept apart from the overall one, so a skill's value can stay below
        // ID0 when another skill set the record.
        if (GameData.GetInt("ATask20ID" + skillID) < zombieNum) {
            GameData.SetInt("ATask20ID" + skillID, zombieNum);
        }
        if (GameData.GetInt("MTask20ID" + skillID) < zombieNum) {
            GameData.SetInt("MTask20ID" + skillID, zombieNum);
        }
        if (GameData.GetInt("DTask20ID" + skillID) < zombieNum) {
            GameData.SetInt("DTask20ID" + skillID, zombieNum);
        }
        if (GameData.GetInt("LTask20ID" + skillID) < zombieNum) {
            GameData.SetInt("LTask20ID" + skillID, zombieNum);
        }
        newAchieve(20);
    }

    /// <summary>
    /// Four groups each add 1: per prop, per scene, overall, and per scene-and-prop. For scene
    /// "5000001" and prop "3", the A keys are "ATask6ID0ID3", "ATask65000001ID0", "ATask6ID0ID0"
    /// and "ATask650000013". If propID is "0", the first and third groups name the same key, which
    /// then gains 2.
    /// </summary>
    public static void GetLevelPropTask(string ScenceID, string propID) {
        //角色增加的道具数
        GameData.SetInt("ATask6ID0ID" + propID, GameData.GetInt("ATask6ID0ID" + propID) + 1);
        GameData.SetInt("MTask6ID0ID" + propID, GameData.GetInt("MTask6ID0ID" + propID) + 1);
        GameData.SetInt("DTask6ID0ID" + propID, GameData.GetInt("DTask6ID0ID" + propID) + 1);
        GameData.SetInt("LTask6ID0ID" + propID, GameData.GetInt("LTask6ID0ID" + propID) + 1);

        // The scene ID follows the task number directly, with no "ID" in between, and the key ends
        // in "ID0".
        GameData.SetInt("ATask6" + ScenceID + "ID0", GameData.GetInt("ATask6" + ScenceID + "ID0") + 1);
        GameData.SetInt("MTask6" + ScenceID + "ID0", GameData.GetInt("MTask6" + ScenceID + "ID0") + 1);
        GameData.SetInt("DTask6" + ScenceID + "ID0", GameData.GetInt("DTask6" + ScenceID + "ID0") + 1);
        GameData.SetInt("LTask6" + ScenceID + "ID0", GameData.GetInt("LTask6" + ScenceID + "ID0") + 1);
        //全关卡额外获得的道具数
        GameData.SetInt("ATask6ID0ID0", GameData.GetInt("ATask6ID0ID0") + 1);
        GameData.SetInt("MTask6ID0ID0", GameData.GetInt("MTask6ID0ID0") + 1);
        GameData.SetInt("DTask6ID0ID0", GameData.GetInt("DTask6ID0ID0") + 1);
        GameData.SetInt("LTask6ID0ID0", GameData.GetInt("LTask6ID0ID0") + 1);

        // Scene and prop IDs are joined with nothing between them, so the key depends only on the
        // two strings laid end to end.
        GameData.SetInt("ATask6" + ScenceID + propID, GameData.GetInt("ATask6" + ScenceID + propID) + 1);
        GameData.SetInt("MTask6" + ScenceID + propID, GameData.GetInt("MTask6" + ScenceID + propID) + 1);
        GameData.SetInt("DTask6" + ScenceID + propID, GameData.GetInt("DTask6" + ScenceID + propID) + 1);
        GameData.SetInt("LTask6" + ScenceID + propID, GameData.GetInt("LTask6" + ScenceID + propID) + 1);
        newAchieve(6);
    }

    /// <summary>
    /// Works like MoneyGetTask but for spending: the amount is added, not subtracted, so task 2
    /// holds the total spent per currency.
    /// </summary>
    public static void MoneyCostTask(string moneyID, int money) {
        GameData.SetInt("ATask2ID" + moneyID, GameData.GetInt("ATask2ID" + moneyID) + money);
        GameData.SetInt("MTask2ID" + moneyID, GameData.GetInt("MTask2ID" + moneyID) + money);
        GameData.SetInt("DTask2ID" + moneyID, GameData.GetInt("DTask2ID" + moneyID) + money);
        GameData.SetInt("LTask2ID" + moneyID, GameData.GetInt("LTask2ID" + moneyID) + money);
        newAchieve(2);
    }

    /// <summary>
    /// Every kill adds 1 to task 3, both overall and per zombie. It then adds to exactly one of
    /// task 22 or task 23, chosen by isShape. It also adds to task 4 when killTime is at most 5
    /// seconds; 5.0 counts, 5.01 does not. Task 24 keeps the fastest kill time per zombie, and the
    /// hook reports event -1 instead of a task number.
    /// </summary>
    public static void KillZombieTask(string zombieID, bool isShape, float killTime) {
        GameData.SetInt("ATask3ID0", GameData.GetInt("ATask3ID0") + 1);
        GameData.SetInt("MTask3ID0", GameData.GetInt("MTask3ID0") + 1);
        GameData.SetInt("DTask3ID0", GameData.GetInt("DTask3ID0") + 1);
        GameData.SetInt("LTask3ID0", GameData.GetInt("LTask3ID0") + 1);
        GameData.SetInt("ATask3ID" + zombieID, GameData.GetInt("ATask3ID" + zombieID) + 1);
        GameData.SetInt("MTask3ID" + zombieID, GameData.GetInt("MTask3ID" + zombieID) + 1);
        GameData.SetInt("DTask3ID" + zombieID, GameData.GetInt("DTask3ID" + zombieID) + 1);
        GameData.SetInt("LTask3ID" + zombieID, GameData.GetInt("LTask3ID" + zombieID) + 1);
        if(isShape){
            GameData.SetInt("ATask22ID0", GameData.GetInt("ATask22ID0") + 1);
            GameData.SetInt("MTask22ID0", GameData.GetInt("MTask22ID0") + 1);
            GameData.SetInt("DTask22ID0", GameData.GetInt("DTask22ID0") + 1);
            GameData.SetInt("LTask22ID0", GameData.GetInt("LTask22ID0") + 1);
            GameData.SetInt("ATask22ID" + zombieID, GameData.GetInt("ATask22ID" + zombieID) + 1);
            GameData.SetInt("MTask22ID" + zombieID, GameData.GetInt("MTask22ID" + zombieID) + 1);
            GameData.SetInt("DTask22ID" + zombieID, GameData.GetInt("DTask22ID" + zombieID) + 1);
            GameData.SetInt("LTask22ID" + zombieID, GameData.GetInt("LTask22ID" + zombieID) + 1);
        }else{
            GameData.SetInt("ATask23ID0", GameData.GetInt("ATask23ID0") + 1);
            GameData.SetInt("MTask23ID0", GameData.GetInt("MTask23ID0") + 1);
            GameData.SetInt("DTask23ID0", GameData.GetInt("DTask23ID0") + 1);
            GameData.SetInt("LTask23ID0", GameData.GetInt("LTask23ID0") + 1);
            GameData.SetInt("ATask23ID" + zombieID, GameData.GetInt("ATask23ID" + zombieID) + 1);
            GameData.SetInt("MTask23ID" + zombieID, GameData.GetInt("MTask23ID" + zombieID) + 1);
            GameData.SetInt("DTask23ID" + zombieID, GameData.GetInt("DTask23ID" + zombieID) + 1);
            GameData.SetInt("LTask23ID" + zombieID, GameData.GetInt("LTask23ID" + zombieID) + 1);
        }
        if(killTime <= 5f){
            GameData.SetInt("ATask4ID0", GameData.GetInt("ATask4ID0") + 1);
            GameData.SetInt("MTask4ID0", GameData.GetInt("MTask4ID0") + 1);
            GameData.SetInt("DTask4ID0", GameData.GetInt("DTask4ID0") + 1);
            GameData.SetInt("LTask4ID0", GameData.GetInt("LTask4ID0") + 1);
            GameData.SetInt("ATask4ID" + zombieID, GameData.GetInt("ATask4ID" + zombieID) + 1);
            GameData.SetInt("MTask4ID" + zombieID, GameData.GetInt("MTask4ID" + zombieID) + 1);
            GameData.SetInt("DTask4ID" + zombieID, GameData.GetInt("DTask4ID" + zombieID) + 1);
            GameData.SetInt("LTask4ID" + zombieID, GameData.GetInt("LTask4ID" + zombieID) + 1);
        }
        //秒杀僵尸小于.之前的秒数
        if (!GameData.HasKey("ATask24ID" + zombieID))
        {
            // Seeding with 10000 lets the comparisons below store any first kill time under 10000.
            // Only the A key is tested, but all four keys are written together here.
            GameData.SetInt("ATask24ID" + zombieID, 10000);
            GameData.SetInt("MTask24ID" + zombieID, 10000);
            GameData.SetInt("DTask24ID" + zombieID, 10000);
            GameData.SetInt("LTask24ID" + zombieID, 10000);
        }
        // The stored int is compared with the float before the cast, and the cast truncates.
        // Example: killTime 3.7 stores 3, and a later 3.2 does not replace it because 3 > 3.2 is
        // false. A later 2.9 does replace it and stores 2.
        if (GameData.GetInt("ATask24ID" + zombieID) > killTime)
        {
            GameData.SetInt("ATask24ID" + zombieID, (int)killTime);
        }
        if (GameData.GetInt("MTask24ID" + zombieID) > killTime)
        {
            GameData.SetInt("MTask24ID" + zombieID, (int)killTime);
        }
        if (GameData.GetInt("DTask24ID" + zombieID) > killTime)
        {
            GameData.SetInt("DTask24ID" + zombieID, (int)killTime);
        }
        if (GameData.GetInt("LTask24ID" + zombieID) > killTime)
        {
            GameData.SetInt("LTask24ID" + zombieID, (int)killTime);
        }
        newAchieve(-1);
    }

    /// <summary>
    /// Branches on isVictory. A win updates win counts, weapon counts and several best or lowest
    /// records. A loss only counts defeats in task 13, overall and per scene. Both paths end with
    /// newAchieve(), which forwards the default event -1.
    /// </summary>
    public static void PassLevelTask(string ScenceID, bool isVictory, string weaponID,string fenceID, int appraise, int bloodPercent, int goldCost, int diamondCost, float passTime) {
        if (isVictory) {
            // Win count per scene and overall; the overall key is "ATask0ID0ID0".
            GameData.SetInt("ATask0ID" + ScenceID + "ID0", GameData.GetInt("ATask0ID" + ScenceID + "ID0") + 1);
            GameData.SetInt("MTask0ID" + ScenceID + "ID0", GameData.GetInt("MTask0ID" + ScenceID + "ID0") + 1);
            GameData.SetInt("DTask0ID" + ScenceID + "ID0", GameData.GetInt("DTask0ID" + ScenceID + "ID0") + 1);
            GameData.SetInt("LTask0ID" + ScenceID + "ID0", GameData.GetInt("LTask0ID" + ScenceID + "ID0") + 1);
            GameData.SetInt("ATask0ID0ID0", GameData.GetInt("ATask0ID0ID0") + 1);
            GameData.SetInt("MTask0ID0ID0", GameData.GetInt("MTask0ID0ID0") + 1);
            GameData.SetInt("DTask0ID0ID0", GameData.GetInt("DTask0ID0ID0") + 1);
            GameData.SetInt("LTask0ID0ID0", GameData.GetInt("LTask0ID0ID0") + 1);
            // The string "-1" means no weapon and skips both weapon blocks. A null weaponID is not
            // equal to "-1", so it enters these blocks and throws at the Substring call below.
            if(weaponID != "-1"){
                GameData.SetInt("ATask0ID0ID" + weaponID, GameData.GetInt("ATask0ID0ID" + weaponID) + 1);
                GameData.SetInt("MTask0ID0ID" + weaponID, GameData.GetInt("MTask0ID0ID" + weaponID) + 1);
                GameData.SetInt("DTask0ID0ID" + weaponID, GameData.GetInt("DTask0ID0ID" + weaponID) + 1);
                GameData.SetInt("LTask0ID0ID" + weaponID, GameData.GetInt("LTask0ID0ID" + weaponID) + 1);
                // Counts wins per scene and weapon, for example under "ATask0ID5000001ID2001000".
                GameData.SetInt("ATask0ID" + ScenceID + "ID" + weaponID, GameData.GetInt("ATask0ID" + ScenceID + "ID" + weaponID) + 1);
                GameData.SetInt("MTask0ID" + ScenceID + "ID" + weaponID, GameData.GetInt("MTask0ID" + ScenceID + "ID" + weaponID) + 1);
                GameData.SetInt("DTask0ID" + ScenceID + "ID" + weaponID, GameData.GetInt("DTask0ID" + ScenceID + "ID" + weaponID) + 1);
                GameData.SetInt("LTask0ID" + ScenceID + "ID" + weaponID, GameData.GetInt("LTask0ID" + ScenceID + "ID" + weaponID) + 1);
            }
            if (weaponID != "-1") {
                // The first three characters group weapons, so "2011000" gives "201"; an ID
                // shorter than three characters throws ArgumentOutOfRangeException. Both
                // "Task38ID0ID" + group and "Task38ID" + group are incremented, so the two keys
                // move together.
                string t_weaponTypeID = weaponID.Substring(0,3);
                GameData.SetInt("ATask38ID0ID" + t_weaponTypeID, GameData.GetInt("ATask38ID0ID" + t_weaponTypeID) + 1);
                GameData.SetInt("MTask38ID0ID" + t_weaponTypeID, GameData.GetInt("MTask38ID0ID" + t_weaponTypeID) + 1);
                GameData.SetInt("DTask38ID0ID" + t_weaponTypeID, GameData.GetInt("DTask38ID0ID" + t_weaponTypeID) + 1);
                GameData.SetInt("LTask38ID0ID" + t_weaponTypeID, GameData.GetInt("LTask38ID0ID" + t_weaponTypeID) + 1);
                GameData.SetInt("ATask38ID" + t_weaponTypeID, GameData.GetInt("ATask38ID" + t_weaponTypeID) + 1);
                GameData.SetInt("MTask38ID" + t_weaponTypeID, GameData.GetInt("MTask38ID" + t_weaponTypeID) + 1);
                GameData.SetInt("DTask38ID" + t_weaponTypeID, GameData.GetInt("DTask38ID" + t_weaponTypeID) + 1);
                GameData.SetInt("LTask38ID" + t_weaponTypeID, GameData.GetInt("LTask38ID" + t_weaponTypeID) + 1);
            }


            // Seeds the lowest-cost records with 100000: the key ending 6000003 tracks goldCost
            // and the one ending 6000004 tracks diamondCost. Only the A gold key is tested, and
            // all eight keys are written in this one block.
            if (!GameData.HasKey("ATask10ID6000003")) {
                GameData.SetInt("ATask10ID6000003", 100000);
                GameData.SetInt("ATask10ID6000004", 100000);
                GameData.SetInt("DTask10ID6000003", 100000);
                GameData.SetInt("DTask10ID6000004", 100000);
                GameData.SetInt("MTask10ID6000003", 100000);
                GameData.SetInt("MTask10ID6000004", 100000);
                GameData.SetInt("LTask10ID6000003", 100000);
                GameData.SetInt("LTask10ID6000004", 100000);
            }

            // Lowest gold cost per prefix: a win costing 40 after a record of 100 stores 40, and
            // later wins that cost more leave it.
            if (GameData.GetInt("ATask10ID6000003") > goldCost) {
                GameData.SetInt("ATask10ID6000003", goldCost);
            }
            if (GameData.GetInt("MTask10ID6000003") > goldCost) {
                GameData.SetInt("MTask10ID6000003", goldCost);
            }
            if (GameData.GetInt("DTask10ID6000003") > goldCost) {
                GameData.SetInt("DTask10ID6000003", goldCost);
            }
            if (GameData.GetInt("LTask10ID6000003") > goldCost) {
                GameData.SetInt("LTask10ID6000003", goldCost);
            }
            // Same rule for diamondCost. A win with no diamonds stores 0, which only a negative
            // cost could undercut.
            if (GameData.GetInt("ATask10ID6000004") > diamondCost) {
                GameData.SetInt("ATask10ID6000004", diamondCost);
            }
            if (GameData.GetInt("MTask10ID6000004") > diamondCost) {
                GameData.SetInt("MTask10ID6000004", diamondCost);
            }
            if (GameData.GetInt("DTask10ID6000004") > diamondCost) {
                GameData.SetInt("DTask10ID6000004", diamondCost);
            }
            if (GameData.GetInt("LTask10ID6000004") > diamondCost) {
                GameData.SetInt("LTask10ID6000004", diamondCost);
            }
            // A win that spent neither currency counts toward task 30.
            if (goldCost == 0 && diamondCost == 0) {
                GameData.SetInt("ATask30", GameData.GetInt("ATask30") + 1);
                GameData.SetInt("MTask30", GameData.GetInt("MTask30") + 1);
                GameData.SetInt("DTask30", GameData.GetInt("DTask30") + 1);
                GameData.SetInt("LTask30", GameData.GetInt("LTask30") + 1);
            }

            // Only exactly 100 counts as a full-health win here. A bloodPercent of 99 adds nothing
            // in this block but can still set the records below.
            if (bloodPercent == 100) {
                GameData.SetInt("ATask21ID0", GameData.GetInt("ATask21ID0") + 1);
                GameData.SetInt("DTask21ID0", GameData.GetInt("DTask21ID0") + 1);
                GameData.SetInt("MTask21ID0", GameData.GetInt("MTask21ID0") + 1);
                GameData.SetInt("LTask21ID0", GameData.GetInt("LTask21ID0") + 1);
                GameData.SetInt("ATask21ID" + ScenceID, GameData.GetInt("ATask21ID" + ScenceID) + 1);
                GameData.SetInt("DTask21ID" + ScenceID, GameData.GetInt("DTask21ID" + ScenceID) + 1);
                GameData.SetInt("MTask21ID" + ScenceID, GameData.GetInt("MTask21ID" + ScenceID) + 1);
                GameData.SetInt("LTask21ID" + ScenceID, GameData.GetInt("LTask21ID" + ScenceID) + 1);
            }
            // Task 5 keeps the highest bloodPercent of any win, overall and per scene, each on its
            // own.
            if (GameData.GetInt("ATask5ID0") < bloodPercent) {
                GameData.SetInt("ATask5ID0", bloodPercent);
            }
            if (GameData.GetInt("MTask5ID0") < bloodPercent) {
                GameData.SetInt("MTask5ID0", bloodPercent);
            }
            if (GameData.GetInt("DTask5ID0") < bloodPercent) {
                GameData.SetInt("DTask5ID0", bloodPercent);
            }
            if (GameData.GetInt("LTask5ID0") < bloodPercent) {
                GameData.SetInt("LTask5ID0", bloodPercent);
            }
            if (GameData.GetInt("ATask5ID" + ScenceID) < bloodPercent) {
                GameData.SetInt("ATask5ID" + ScenceID, bloodPercent);
            }
            if (GameData.GetInt("MTask5ID" + ScenceID) < bloodPercent) {
                GameData.SetInt("MTask5ID" + ScenceID, bloodPercent);
            }
            if (GameData.GetInt("DTask5ID" + ScenceID) < bloodPercent) {
                GameData.SetInt("DTask5ID" + ScenceID, bloodPercent);
            }
            if (GameData.GetInt("LTask5ID" + ScenceID) < bloodPercent) {
                GameData.SetInt("LTask5ID" + ScenceID, bloodPercent);
            }
            // Task 26 keeps the lowest bloodPercent of any win. Because of the seed of 100, a
            // first win at 100 leaves the value as it is, and any lower value replaces it.
            if (!GameData.HasKey("ATask26ID0")) {
                GameData.SetInt("ATask26ID0", 100);
                GameData.SetInt("MTask26ID0", 100);
                GameData.SetInt("DTask26ID0", 100);
                GameData.SetInt("LTask26ID0", 100);
            }
            if (GameData.GetInt("ATask26ID0") > bloodPercent) {
                GameData.SetInt("ATask26ID0", bloodPercent);
            }
            if (GameData.GetInt("MTask26ID0") > bloodPercent) {
                GameData.SetInt("MTask26ID0", bloodPercent);
            }
            if (GameData.GetInt("DTask26ID0") > bloodPercent) {
                GameData.SetInt("DTask26ID0", bloodPercent);
            }
            if (GameData.GetInt("LTask26ID0") > bloodPercent) {
                GameData.SetInt("LTask26ID0", bloodPercent);
            }
            // Per-scene lowest blood, seeded at 100 in the same way.
            if (!GameData.HasKey("ATask26ID" + ScenceID)) {
                GameData.SetInt("ATask26ID" + ScenceID, 100);
                GameData.SetInt("MTask26ID" + ScenceID, 100);
                GameData.SetInt("DTask26ID" + ScenceID, 100);
                GameData.SetInt("LTask26ID" + ScenceID, 100);
            }
            if (GameData.GetInt("ATask26ID" + ScenceID) > bloodPercent) {
                GameData.SetInt("ATask26ID" + ScenceID, bloodPercent);
            }
            if (GameData.GetInt("MTask26ID" + ScenceID) > bloodPercent) {
                GameData.SetInt("MTask26ID" + ScenceID, bloodPercent);
            }
            if (GameData.GetInt("DTask26ID" + ScenceID) > bloodPercent) {
                GameData.SetInt("DTask26ID" + ScenceID, bloodPercent);
            }
            if (GameData.GetInt("LTask26ID" + ScenceID) > bloodPercent) {
                GameData.SetInt("LTask26ID" + ScenceID, bloodPercent);
            }

            // Task 37 keeps the fastest win time, using the same compare-then-truncate rule as
            // task 24; for example, passTime 95.8 stores 95.
            if (!GameData.HasKey("ATask37ID0")) {
                GameData.SetInt("ATask37ID0", 100000);
                GameData.SetInt("MTask37ID0", 100000);
                GameData.SetInt("DTask37ID0", 100000);
                GameData.SetInt("LTask37ID0", 100000);
            }
            if (GameData.GetInt("ATask37ID0") > passTime) {
                GameData.SetInt("ATask37ID0", (int)passTime);
            }
            if (GameData.GetInt("MTask37ID0") > passTime) {
                GameData.SetInt("MTask37ID0", (int)passTime);
            }
            if (GameData.GetInt("DTask37ID0") > passTime) {
                GameData.SetInt("DTask37ID0", (int)passTime);
            }
            if (GameData.GetInt("LTask37ID0") > passTime) {
                GameData.SetInt("LTask37ID0", (int)passTime);
            }
            // Per-scene version of the same record, seeded the first time that scene is won.
            if (!GameData.HasKey("ATask37ID" + ScenceID)) {
                GameData.SetInt("ATask37ID" + ScenceID, 100000);
                GameData.SetInt("MTask37ID" + ScenceID, 100000);
                GameData.SetInt("DTask37ID" + ScenceID, 100000);
                GameData.SetInt("LTask37ID" + ScenceID, 100000);
            }
            if (GameData.GetInt("ATask37ID" + ScenceID) > passTime) {
                GameData.SetInt("ATask37ID" + ScenceID, (int)passTime);
            }
            if (GameData.GetInt("MTask37ID" + ScenceID) > passTime) {
                GameData.SetInt("MTask37ID" + ScenceID, (int)passTime);
            }
            if (GameData.GetInt("DTask37ID" + ScenceID) > passTime) {
                GameData.SetInt("DTask37ID" + ScenceID, (int)passTime);
            }
            if (GameData.GetInt("LTask37ID" + ScenceID) > passTime) {
                GameData.SetInt("LTask37ID" + ScenceID, (int)passTime);
            }

        }
        else {
            // A loss only counts here; none of the records in the win branch are touched.
            GameData.SetInt("ATask13ID0", GameData.GetInt("ATask13ID0") + 1);
            GameData.SetInt("MTask13ID0", GameData.GetInt("MTask13ID0") + 1);
            GameData.SetInt("DTask13ID0", GameData.GetInt("DTask13ID0") + 1);
            GameData.SetInt("LTask13ID0", GameData.GetInt("LTask13ID0") + 1);
            GameData.SetInt("ATask13ID" + ScenceID, GameData.GetInt("ATask13ID" + ScenceID) + 1);
            GameData.SetInt("MTask13ID" + ScenceID, GameData.GetInt("MTask13ID" + ScenceID) + 1);
            GameData.SetInt("DTask13ID" + ScenceID, GameData.GetInt("DTask13ID" + ScenceID) + 1);
            GameData.SetInt("LTask13ID" + ScenceID, GameData.GetInt("LTask13ID" + ScenceID) + 1);
        }
        newAchieve();
    }

    /// <summary>
    /// Runs only on the level result. An appraisal of exactly 3 adds to task 9, and task 27 keeps
    /// the best appraisal per scene under A, D and M only. It then decides whether the level
    /// continues or resets the streak in task 40.
    /// </summary>
    public static void PassLevelAppraiseTask(string ScenceID, bool isVictory, int appraise) {
        if (isVictory) {
            if (appraise == 3) {
                GameData.SetInt("ATask9ID0", GameData.GetInt("ATask9ID0") + 1);
                GameData.SetInt("MTask9ID0", GameData.GetInt("MTask9ID0") + 1);
                GameData.SetInt("DTask9ID0", GameData.GetInt("DTask9ID0") + 1);
                GameData.SetInt("LTask9ID0", GameData.GetInt("LTask9ID0") + 1);
                GameData.SetInt("ATask9ID" + ScenceID, GameData.GetInt("ATask9ID" + ScenceID) + 1);
                GameData.SetInt("MTask9ID" + ScenceID, GameData.GetInt("MTask9ID" + ScenceID) + 1);
                GameData.SetInt("DTask9ID" + ScenceID, GameData.GetInt("DTask9ID" + ScenceID) + 1);
                GameData.SetInt("LTask9ID" + ScenceID, GameData.GetInt("LTask9ID" + ScenceID) + 1);
            }
            if (GameData.GetInt("ATask27ID" + ScenceID) < appraise) {
                GameData.SetInt("ATask27ID" + ScenceID, appraise);
            }
            if (GameData.GetInt("DTask27ID" + ScenceID) < appraise) {
                GameData.SetInt("DTask27ID" + ScenceID, appraise);
            }
            if (GameData.GetInt("MTask27ID" + ScenceID) < appraise) {
                GameData.SetInt("MTask27ID" + ScenceID, appraise);
            }
            // The streak continues only when the value stored for the current big and small level
            // is 0 or less. Example: BigLevel 2 and SmallLevel 5 read key "BigLevel2SmallLevel5";
            // a value of 0 calls ContinueOpenLevelTask(true), and a value of 1 resets the streak.
            int t_BigLevel = GameData.GetInt("BigLevel");
            int t_SmallLevel = GameData.GetInt("SmallLevel");
            if (GameData.GetInt("BigLevel" + t_BigLevel + "SmallLevel" + t_SmallLevel) <= 0) {
                ContinueOpenLevelTask(true);
            }
            else {
                ContinueOpenLevelTask(false);
            }
        }
        else {
            // A loss always resets the current streak.
            ContinueOpenLevelTask(false);
        }
        // ContinueOpenLevelTask has already reported event 40, so this adds a second report with
        // -1.
        newAchieve();
    }

    /// <summary>
    /// Adds 1 to the overall task 19 count once per call, then 1 for each array entry, so an ID
    /// listed twice is counted twice. An empty array moves only the overall count. A null array
    /// throws at weaponID.Length after the overall count has already been written.
    /// </summary>
    public static void HaveDepotInGame(string[] weaponID, string fenceID) {
        GameData.SetInt("ATask19ID0", GameData.GetInt("ATask19ID0") + 1);
        GameData.SetInt("MTask19ID0", GameData.GetInt("MTask19ID0") + 1);
        GameData.SetInt("DTask19ID0", GameData.GetInt("DTask19ID0") + 1);
        GameData.SetInt("LTask19ID0", GameData.GetInt("LTask19ID0") + 1);
        for (int i = 0; i < weaponID.Length; i++) {
            GameData.SetInt("ATask19ID" + weaponID[i], GameData.GetInt("ATask19ID" + weaponID[i]) + 1);
            GameData.SetInt("MTask19ID" + weaponID[i], GameData.GetInt("MTask19ID" + weaponID[i]) + 1);
            GameData.SetInt("DTask19ID" + weaponID[i], GameData.GetInt("DTask19ID" + weaponID[i]) + 1);
            GameData.SetInt("LTask19ID" + weaponID[i], GameData.GetInt("LTask19ID" + weaponID[i]) + 1);
        }
        newAchieve(19);
    }

    /// <summary>
    /// Intensives the skill task.
    /// </summary>
    /// <param name="skillID">Skill I.</param>
    /// <param name="skillLevel">Skill level.</param>
    public static void SkillIntensiveTask(string skillID, int skillLevel) {
        // Overwrites instead of keeping a maximum, so ID0 holds the level of the skill upgraded
        // last, and a lower level replaces a higher one; L is not written. skillID needs at least
        // two characters for the Substring that feeds task 39.
        GameData.SetInt("ATask11ID0", skillLevel);
        GameData.SetInt("MTask11ID0", skillLevel);
        GameData.SetInt("DTask11ID0", skillLevel);
        GameData.SetInt("ATask11ID" + skillID, skillLevel);
        GameData.SetInt("MTask11ID" + skillID, skillLevel);
        GameData.SetInt("DTask11ID" + skillID, skillLevel);

        //类型武器属性研究-------
        DepotIntensiveTask(skillID.Substring(0,2));

        // DepotIntensiveTask has already reported event 39, so one upgrade makes two TaskUpdate
        // calls.
        newAchieve(11);
    }

    /// <summary>
    /// Records a depot purchase.
    /// </summary>
    /// <param name="depotID">Depot I.</param>
    public static void DepotBuyTask(string depotID) {
        // Sets a flag to 1 instead of counting, so buying the same depot again changes nothing,
        // and ID0 only records that some depot was bought.
        GameData.SetInt("ATask12ID0", 1);
        GameData.SetInt("MTask12ID0", 1);
        GameData.SetInt("DTask12ID0", 1);
        GameData.SetInt("ATask12ID" + depotID, 1);
        GameData.SetInt("MTask12ID" + depotID, 1);
        GameData.SetInt("DTask12ID" + depotID, 1);
        newAchieve(12);
    }


    /// <summary>
    /// 单一货币持有量tAsk
    /// </summary>
    /// <param name="moneyID">Money I.</param>
    /// <param name="money">Money.</param>
    public static void MoneyOwnTask(string moneyID, int money) {
        // Keeps the highest balance ever seen per currency, under A, M and D only. A later call
        // with a lower balance, such as after spending, leaves it unchanged.
        if (GameData.GetInt("ATask14ID" + moneyID) < money) {
            GameData.SetInt("ATask14ID" + moneyID, money);
        }
        if (GameData.GetInt("MTask14ID" + moneyID) < money) {
            GameData.SetInt("MTask14ID" + moneyID, money);
        }
        if (GameData.GetInt("DTask14ID" + moneyID) < money) {
            GameData.SetInt("DTask14ID" + moneyID, money);
        }
        newAchieve(14);
    }

    public static void AllCompleteTask() {
        // A one-way flag under A only; repeated calls keep it at 1.
        GameData.SetInt("ATask15", 1);
        newAchieve(15);
    }

    public static void ShareTask() {
        // Counts shares under A, M and D; L is not kept for this task.
        GameData.SetInt("ATask16", GameData.GetInt("ATask16") + 1);
        GameData.SetInt("MTask16", GameData.GetInt("MTask16") + 1);
        GameData.SetInt("DTask16", GameData.GetInt("DTask16") + 1);
        newAchieve(16);
    }

    /// <summary>
    /// 升级/强化  赋值模式
    /// </summary>
    /// <param name="depotID">Depot I.</param>
    /// <param name="depotLevel">Depot level.</param>
    public static void DepotUpgrageTask(string depotID, int depotLevel) {
        // Same overwrite style as SkillIntensiveTask: the latest depot level replaces the value,
        // even if it is lower. The two-character prefix of depotID goes to task 39, so "2001000"
        // gives "20", and an ID under two characters throws.
        GameData.SetInt("ATask17ID0", depotLevel);
        GameData.SetInt("MTask17ID0", depotLevel);
        GameData.SetInt("DTask17ID0", depotLevel);
        GameData.SetInt("ATask17ID" + depotID, depotLevel);
        GameData.SetInt("MTask17ID" + depotID, depotLevel);
        GameData.SetInt("DTask17ID" + depotID, depotLevel);

        //类型武器属性研究-------
        DepotIntensiveTask(depotID.Substring(0,2));

        newAchieve(17);
    }

    public static void PlayerLevelUpTask(int playerLevel) {
        // Stores the given level as it is, under A only, so passing a lower level lowers the
        // stored value.
        GameData.SetInt("ATask18", playerLevel);
        newAchieve(18);
    }

    public static void AllMoneyCompleteTask() {
        // Counts under A only.
        GameData.SetInt("ATask25", GameData.GetInt("ATask25") + 1);
        newAchieve(25);
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="skillID">Skill I.</param>
    public static void UseSkillTask(string skillID) {
        // Adds 1 to task 28, overall and per skill. It then passes the first four characters of
        // skillID to task 41, so "701200" gives "7012"; the ID needs at least four characters.
        // Event 41 is reported before event 28.
        GameData.SetInt("ATask28ID0", GameData.GetInt("ATask28ID0") + 1);
        GameData.SetInt("MTask28ID0", GameData.GetInt("MTask28ID0") + 1);
        GameData.SetInt("DTask28ID0", GameData.GetInt("DTask28ID0") + 1);
        GameData.SetInt("LTask28ID0", GameData.GetInt("LTask28ID0") + 1);
        GameData.SetInt("ATask28ID" + skillID, GameData.GetInt("ATask28ID" + skillID) + 1);
        GameData.SetInt("MTask28ID" + skillID, GameData.GetInt("MTask28ID" + skillID) + 1);
        GameData.SetInt("DTask28ID" + skillID, GameData.GetInt("DTask28ID" + skillID) + 1);
        GameData.SetInt("LTask28ID" + skillID, GameData.GetInt("LTask28ID" + skillID) + 1);

        WeaponSkillTypeUseTask(skillID.Substring(0,4));

        newAchieve(28);
    }

    public static void CancerDieTask(float dieTime, string sceneID) {
        // Only deaths at or before 30 seconds count, and only then is newAchieve called. A
        // 31-second death changes nothing, and no update is reported.
        if (dieTime <= 30f) {
            GameData.SetInt("ATask29ID0", GameData.GetInt("ATask29ID0") + 1);
            GameData.SetInt("MTask29ID0", GameData.GetInt("MTask29ID0") + 1);
            GameData.SetInt("DTask29ID0", GameData.GetInt("DTask29ID0") + 1);
            GameData.SetInt("LTask29ID0", GameData.GetInt("LTask29ID0") + 1);
            GameData.SetInt("ATask29ID" + sceneID, GameData.GetInt("ATask29ID" + sceneID) + 1);
            GameData.SetInt("MTask29ID" + sceneID, GameData.GetInt("MTask29ID" + sceneID) + 1);
            GameData.SetInt("DTask29ID" + sceneID, GameData.GetInt("DTask29ID" + sceneID) + 1);
            GameData.SetInt("LTask29ID" + sceneID, GameData.GetInt("LTask29ID" + sceneID) + 1);
            newAchieve(29);
        }

    }

    public static void RecoverTimesTask(string sceneID) {
        // Each call adds 1 per scene and 1 overall.
        GameData.SetInt("ATask32ID" + sceneID, GameData.GetInt("ATask32ID" + sceneID) + 1);
        GameData.SetInt("MTask32ID" + sceneID, GameData.GetInt("MTask32ID" + sceneID) + 1);
        GameData.SetInt("DTask32ID" + sceneID, GameData.GetInt("DTask32ID" + sceneID) + 1);
        GameData.SetInt("LTask32ID" + sceneID, GameData.GetInt("LTask32ID" + sceneID) + 1);
        GameData.SetInt("ATask32ID0", GameData.GetInt("ATask32ID0") + 1);
        GameData.SetInt("MTask32ID0", GameData.GetInt("MTask32ID0") + 1);
        GameData.SetInt("DTask32ID0", GameData.GetInt("DTask32ID0") + 1);
        GameData.SetInt("LTask32ID0", GameData.GetInt("LTask32ID0") + 1);
        newAchieve(32);
    }

    public static void ZombieNoHitTask(string zombieID) {
        // Same per-ID-plus-overall counting as RecoverTimesTask, keyed by zombie.
        GameData.SetInt("ATask33ID" + zombieID, GameData.GetInt("ATask33ID" + zombieID) + 1);
        GameData.SetInt("MTask33ID" + zombieID, GameData.GetInt("MTask33ID" + zombieID) + 1);
        GameData.SetInt("DTask33ID" + zombieID, GameData.GetInt("DTask33ID" + zombieID) + 1);
        GameData.SetInt("LTask33ID" + zombieID, GameData.GetInt("LTask33ID" + zombieID) + 1);
        GameData.SetInt("ATask33ID0", GameData.GetInt("ATask33ID0") + 1);
        GameData.SetInt("MTask33ID0", GameData.GetInt("MTask33ID0") + 1);
        GameData.SetInt("DTask33ID0", GameData.GetInt("DTask33ID0") + 1);
        GameData.SetInt("LTask33ID0", GameData.GetInt("LTask33ID0") + 1);
        newAchieve(33);
    }

    public static void TransportPassTask() {
        // Writes A, M and D only, unlike the next two hooks, which also write L.
        GameData.SetInt("ATask34", GameData.GetInt("ATask34") + 1);
        GameData.SetInt("MTask34", GameData.GetInt("MTask34") + 1);
        GameData.SetInt("DTask34", GameData.GetInt("DTask34") + 1);
        newAchieve(34);
    }
    public static void SurvivorsRescueTask() {
        GameData.SetInt("ATask35", GameData.GetInt("ATask35") + 1);
        GameData.SetInt("MTask35", GameData.GetInt("MTask35") + 1);
        GameData.SetInt("DTask35", GameData.GetInt("DTask35") + 1);
        GameData.SetInt("LTask35", GameData.GetInt("LTask35") + 1);
        newAchieve(35);
    }
    public static void RepaireBarricadesTask() {
        GameData.SetInt("ATask36", GameData.GetInt("ATask36") + 1);
        GameData.SetInt("MTask36", GameData.GetInt("MTask36") + 1);
        GameData.SetInt("DTask36", GameData.GetInt("DTask36") + 1);
        GameData.SetInt("LTask36", GameData.GetInt("LTask36") + 1);
        newAchieve(36);
    }

    /// <summary>
    /// Adds 1 per prefix under A, M and D. The two upgrade hooks call it with a two-character
    /// prefix, and it can also be called directly.
    /// </summary>
    public static void DepotIntensiveTask(string depotID) {
        GameData.SetInt("ATask39ID" + depotID, GameData.GetInt("ATask39ID" + depotID) + 1);
        GameData.SetInt("MTask39ID" + depotID, GameData.GetInt("MTask39ID" + depotID) + 1);
        GameData.SetInt("DTask39ID" + depotID, GameData.GetInt("DTask39ID" + depotID) + 1);
        newAchieve(39);
    }

    /// <summary>
    /// Counts skill uses per four-character prefix, as passed by UseSkillTask, under A, M and D.
    /// </summary>
    public static void WeaponSkillTypeUseTask(string weaponTypeID) {
        GameData.SetInt("ATask41ID" + weaponTypeID, GameData.GetInt("ATask41ID" + weaponTypeID) + 1);
        GameData.SetInt("MTask41ID" + weaponTypeID, GameData.GetInt("MTask41ID" + weaponTypeID) + 1);
        GameData.SetInt("DTask41ID" + weaponTypeID, GameData.GetInt("DTask41ID" + weaponTypeID) + 1);
        newAchieve(41);
    }

    /// <summary>
    /// Keeps the running streak in the T-prefixed keys and the longest streak in the plain keys.
    /// Example: three true calls take TATask40 to 3 and ATask40 to 3. A false call then sets
    /// TATask40 to 0 while ATask40 stays 3, and a further true makes TATask40 equal to 1.
    /// </summary>
    public static void ContinueOpenLevelTask(bool isContinue) {
        if (isContinue) {
            GameData.SetInt("TATask40", GameData.GetInt("TATask40") + 1);
            GameData.SetInt("TMTask40", GameData.GetInt("TMTask40") + 1);
            GameData.SetInt("TDTask40", GameData.GetInt("TDTask40") + 1);
        }
        else {
            GameData.SetInt("TATask40", 0);
            GameData.SetInt("TMTask40", 0);
            GameData.SetInt("TDTask40", 0);
        }
        // The best is raised only when the current streak is strictly larger, so a reset never
        // lowers it.
        if (GameData.GetInt("TATask40") > GameData.GetInt("ATask40")) {
            GameData.SetInt("ATask40", GameData.GetInt("TATask40"));
        }
        if (GameData.GetInt("TMTask40") > GameData.GetInt("MTask40")) {
            GameData.SetInt("MTask40", GameData.GetInt("TMTask40"));
        }
        if (GameData.GetInt("TDTask40") > GameData.GetInt("DTask40")) {
            GameData.SetInt("DTask40", GameData.GetInt("TDTask40"));
        }
        newAchieve(40);
    }

    /// <summary>
    /// Forwards the event only while the loaded level's name is longer than five characters and
    /// starts with "Scene", such as "Scene12". The length check excludes a level named exactly
    /// "Scene" and keeps Substring(0, 5) from throwing on shorter names. In any other level,
    /// counters are still stored but nothing is told.
    /// </summary>
    public static void newAchieve(int eventID = -1) {
        if (Application.loadedLevelName.Length > 5 && Application.loadedLevelName.Substring(0, 5).Equals("Scene")) {
            LevelClickEvent.Instance.TaskUpdate(eventID);
        }
    }
}
