/*
 * An editor helper that, once its flag is ticked, rebuilds one of ArmoryEvent's ArmoryData arrays
 * by walking two page grids of weapon slots and storing references to each slot's named child
 * widgets. Update polls the flag, clears it, and then runs the one branch that matches depotType.
 * The five branches are the same except for the array they replace: JQInfo, HPInfo, SDInfo,
 * DCPInfo or FenceInfo. Slots from grid1 fill the array from index 0, and slots from grid2 carry
 * on at the next index. Every slot must hold the same set of named children, because each lookup
 * is chained with no null check.
 */
using UnityEngine;

/// <summary>
/// Makes Unity call Update while editing the scene, not only in play mode, so ticking isStart in
/// the Inspector sets off the rebuild without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class weaponEditorEvent : MonoBehaviour {

    /// <summary>
    /// Selects which array on armoryEvent the next rebuild replaces. The branches are separate if
    /// statements, but the field holds one value, so each tick rebuilds exactly one array and
    /// leaves the other four as they were.
    /// </summary>
    public DepotType depotType;      
    /// <summary>
    /// Each value matches one branch in Update and one ArmoryData array field on ArmoryEvent: JQ to
    /// JQInfo, HP to HPInfo, SD to SDInfo, DCP to DCPInfo, Fence to FenceInfo.
    /// </summary>
    public enum DepotType
    {
        JQ, //精钱武器库
        HP, //火炮武器库
        SD, //伤病武器库
        DCP,//单词武器库
        Fence//地刺武器库
    };
    //需要修改的武器内容需要把这个变量设为TRUE
    public bool isStart = false;

    //ArmoryEvent脚本对象
    public ArmoryEvent armoryEvent;

    //第一页里所有weapon的Transform
    public GameObject grid1;

    //第二页里所有weapon的Transform
    public GameObject grid2;

    //一个武器库里武器的总数
    public int num;

    /// <summary>
    /// Does nothing until isStart is true. A rebuild needs armoryEvent, grid1 and grid2 to be
    /// assigned. It also needs num to be larger than every index written, and each grid's slots to
    /// be named weapon1, weapon2 and so on with no gaps. A missing reference or missing child
    /// throws partway through and leaves the new array partly filled.
    /// </summary>
    void Update()
    {
        // This guard is the only trigger, so the array is rebuilt only when someone sets the flag,
        // not on every editor update.
        if (isStart)
        {
            // The flag is cleared before any lookups run. If a lookup then throws, the flag is
            // already false, so later Update calls do not repeat the failing rebuild; ticking the
            // box again retries it.
            isStart = false;

            //经钱
            if (depotType == DepotType.JQ)
            {
                // A new array of num null entries replaces the old one, so no earlier entry
                // survives. Any index the two loops do not write stays null. For example, with num
                // 10, six grid1 slots and a few grid2 slots, the entries past the last written
                // index remain null.
                armoryEvent.JQInfo = new ArmoryData[num];
                // The count comes from grid1.childCount, but slots are found by name rather than
                // by position among the children. Hierarchy order does not matter; the names do.
                // With 6 children, the loop asks for weapon1 to weapon6. If one child has another
                // name, one of those lookups returns null and the .gameObject call throws.
                for (int i = 0; i < grid1.transform.childCount; i++)
                {
                    // Each index gets a fresh ArmoryData before its fields are set, so the field
                    // assignments below never touch a null entry.
                    armoryEvent.JQInfo[i] = new ArmoryData();
                    // Index i maps to the child named weapon plus i+1. Index 0 reads weapon1 and
                    // index 5 reads weapon6, so array order follows the numbers in the names.
                    armoryEvent.JQInfo[i].weapon = grid1.transform.FindChild("weapon"+(i+1)).gameObject;
                    // Every lookup below is relative to this one slot's transform, so each slot
                    // must have its own copies of the children named here.
                    Transform weaponTrans = armoryEvent.JQInfo[i].weapon.transform;
                    // GetComponent does not throw when the component is absent. If a child named
                    // name exists but has no UILabel, weaponName is simply left null.
                    armoryEvent.JQInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    // The field is called equipedMark but the child it reads is cornerMark.
                    // Renaming the child in the hierarchy breaks this line even though the field
                    // name stays the same.
                    armoryEvent.JQInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    // Both the levelInfo group object and, on the next line, the label inside it
                    // are stored, so the group can be shown or hidden apart from its text.
                    armoryEvent.JQInfo[i].levelInfo =  weaponTrans.FindChild("levelInfo").gameObject;
                    // The lookup goes two levels deep: levelInfo must have a direct child called
                    // value that carries a UILabel.
                    armoryEvent.JQInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    // The attack group and its value label are stored as a pair, the same way as
                    // levelInfo above.
                    armoryEvent.JQInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.JQInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    // attackTO is a separate group from attack, and its two labels are read below.
                    armoryEvent.JQInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.JQInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    // attackCur and attackMax are both read under attackTO, from the children
                    // value and valueTo. A slot with only one of them fails at whichever lookup is
                    // missing.
                    armoryEvent.JQInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    // Unlike the other widgets, the moneyIcon child is read as a UISprite, so a
                    // UILabel on that child would leave buyBtnType null.
                    armoryEvent.JQInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.JQInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    // The child name is upGradeBtn, and its caption comes from a child named
                    // Label. This lookup matches on the name string, so the name must match as
                    // written here.
                    armoryEvent.JQInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.JQInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    // lock and its Label child give the lock overlay and its description text.
                    armoryEvent.JQInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.JQInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    // discount and its Label child give the discount badge and its text.
                    armoryEvent.JQInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.JQInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    // selectLight is the last field set, so a throw on any earlier line leaves
                    // this entry only partly filled.
                    armoryEvent.JQInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }

                // The second page continues the index where page one stopped. With 6 children in
                // grid1, the first grid2 slot lands at index 6, and num must cover every index
                // this loop writes.
                for (int i = grid1.transform.childCount; i < grid2.transform.childCount + grid1.transform.childCount-1; i++)
                {
                    armoryEvent.JQInfo[i] = new ArmoryData();
                    // Subtracting grid1's count and adding 1 restarts the names at weapon1 for
                    // page two. For example, with 6 grid1 children, index 6 reads grid2's weapon1
                    // and index 7 reads weapon2.
                    armoryEvent.JQInfo[i].weapon = grid2.transform.FindChild("weapon" + (i-grid1.transform.childCount+1)).gameObject;
                    // Page-two slots are read with exactly the same child names as page one, so
                    // both grids must share one slot layout.
                    Transform weaponTrans = armoryEvent.JQInfo[i].weapon.transform;
                    armoryEvent.JQInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.JQInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.JQInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.JQInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.JQInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.JQInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.JQInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.JQInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.JQInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.JQInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.JQInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.JQInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }
            }

            //火炮
            if (depotType == DepotType.HP)
            {
                // The same num sizes whichever array is selected. If grids with a different slot
                // count are used for this depot, num has to be changed first.
                armoryEvent.HPInfo = new ArmoryData[num];
                // This loop requires grid1 to be the first page of the HP depot's slots, because
                // grid1 and grid2 are not swapped per depot type.
                for (int i = 0; i < grid1.transform.childCount; i++)
                {
                    armoryEvent.HPInfo[i] = new ArmoryData();
                    // Same mapping as above: index 0 reads weapon1.
                    armoryEvent.HPInfo[i].weapon = grid1.transform.FindChild("weapon" + (i + 1)).gameObject;
                    Transform weaponTrans = armoryEvent.HPInfo[i].weapon.transform;
                    armoryEvent.HPInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.HPInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.HPInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.HPInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.HPInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.HPInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.HPInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.HPInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.HPInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.HPInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.HPInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }

                // Page two of the HP depot starts at index grid1.childCount, right after page
                // one's last entry.
                for (int i = grid1.transform.childCount; i < grid2.transform.childCount + grid1.transform.childCount - 1; i++)
                {
                    armoryEvent.HPInfo[i] = new ArmoryData();
                    // With 8 grid1 children, index 8 reads grid2's weapon1.
                    armoryEvent.HPInfo[i].weapon = grid2.transform.FindChild("weapon" + (i - grid1.transform.childCount + 1)).gameObject;
                    Transform weaponTrans = armoryEvent.HPInfo[i].weapon.transform;
                    armoryEvent.HPInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.HPInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.HPInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.HPInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.HPInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.HPInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.HPInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.HPInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.HPInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.HPInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.HPInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.HPInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }
            }

            //伤势
            if (depotType == DepotType.SD)
            {
                // The previous SDInfo array is dropped as a whole, not merged, so references to
                // earlier entries that other code stored are not updated.
                armoryEvent.SDInfo = new ArmoryData[num];
                // The slots of the first page are found by name, from weapon1 up to the child
                // count.
                for (int i = 0; i < grid1.transform.childCount; i++)
                {
                    armoryEvent.SDInfo[i] = new ArmoryData();
                    armoryEvent.SDInfo[i].weapon = grid1.transform.FindChild("weapon" + (i + 1)).gameObject;
                    Transform weaponTrans = armoryEvent.SDInfo[i].weapon.transform;
                    armoryEvent.SDInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.SDInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.SDInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.SDInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.SDInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.SDInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.SDInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.SDInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.SDInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.SDInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.SDInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }

                // Entries from the second page of the SD depot follow directly after page one's
                // entries.
                for (int i = grid1.transform.childCount; i < grid2.transform.childCount + grid1.transform.childCount - 1; i++)
                {
                    armoryEvent.SDInfo[i] = new ArmoryData();
                    // The grid2 name numbering starts again at 1 regardless of how many slots page
                    // one had.
                    armoryEvent.SDInfo[i].weapon = grid2.transform.FindChild("weapon" + (i - grid1.transform.childCount + 1)).gameObject;
                    Transform weaponTrans = armoryEvent.SDInfo[i].weapon.transform;
                    armoryEvent.SDInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.SDInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.SDInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.SDInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.SDInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.SDInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.SDInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.SDInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.SDInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.SDInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.SDInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.SDInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }
            }


            //单刺
            if (depotType == DepotType.DCP)
            {
                // The length comes from num, not from the grid child counts, so the array can be
                // longer than the number of slots. Any extra entries stay null.
                armoryEvent.DCPInfo = new ArmoryData[num];
                for (int i = 0; i < grid1.transform.childCount; i++)
                {
                    armoryEvent.DCPInfo[i] = new ArmoryData();
                    // The slot for index i is weapon(i+1) under grid1. A child missing from the
                    // hierarchy throws here before any of its fields are set.
                    armoryEvent.DCPInfo[i].weapon = grid1.transform.FindChild("weapon" + (i + 1)).gameObject;
                    Transform weaponTrans = armoryEvent.DCPInfo[i].weapon.transform;
                    armoryEvent.DCPInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.DCPInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.DCPInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.DCPInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.DCPInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.DCPInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.DCPInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.DCPInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.DCPInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.DCPInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.DCPInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }

                // Page-two entries for DCP continue at grid1.childCount.
                for (int i = grid1.transform.childCount; i < grid2.transform.childCount + grid1.transform.childCount - 1; i++)
                {
                    armoryEvent.DCPInfo[i] = new ArmoryData();
                    // Index minus grid1's count, plus 1, gives the grid2 slot number.
                    armoryEvent.DCPInfo[i].weapon = grid2.transform.FindChild("weapon" + (i - grid1.transform.childCount + 1)).gameObject;
                    Transform weaponTrans = armoryEvent.DCPInfo[i].weapon.transform;
                    armoryEvent.DCPInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.DCPInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.DCPInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.DCPInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.DCPInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.DCPInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.DCPInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.DCPInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.DCPInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.DCPInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.DCPInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.DCPInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }
            }

            //地刺
            if (depotType == DepotType.Fence)
            {
                // FenceInfo is replaced with num null entries before either loop runs.
                armoryEvent.FenceInfo = new ArmoryData[num];
                for (int i = 0; i < grid1.transform.childCount; i++)
                {
                    armoryEvent.FenceInfo[i] = new ArmoryData();
                    // Fence slots use the same weapon-number names as every other depot.
                    armoryEvent.FenceInfo[i].weapon = grid1.transform.FindChild("weapon" + (i + 1)).gameObject;
                    Transform weaponTrans = armoryEvent.FenceInfo[i].weapon.transform;
                    armoryEvent.FenceInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.FenceInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.FenceInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.FenceInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.FenceInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.FenceInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    // Like the other depots, Fence slots need both value and valueTo under
                    // attackTO.
                    armoryEvent.FenceInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.FenceInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.FenceInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.FenceInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.FenceInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.FenceInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }

                // Page two of the Fence depot starts at the first index after page one.
                for (int i = grid1.transform.childCount; i < grid2.transform.childCount + grid1.transform.childCount - 1; i++)
                {
                    armoryEvent.FenceInfo[i] = new ArmoryData();
                    // For example, with 4 grid1 children, index 4 reads grid2's weapon1 and index
                    // 5 reads weapon2.
                    armoryEvent.FenceInfo[i].weapon = grid2.transform.FindChild("weapon" + (i - grid1.transform.childCount + 1)).gameObject;
                    Transform weaponTrans = armoryEvent.FenceInfo[i].weapon.transform;
                    armoryEvent.FenceInfo[i].weaponName = weaponTrans.FindChild("name").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].diamondFrame = weaponTrans.FindChild("diamondFrame").gameObject;
                    armoryEvent.FenceInfo[i].equipedMark = weaponTrans.FindChild("cornerMark").gameObject;
                    armoryEvent.FenceInfo[i].levelInfo = weaponTrans.FindChild("levelInfo").gameObject;
                    armoryEvent.FenceInfo[i].curLevelText = weaponTrans.FindChild("levelInfo").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].attackAbility = weaponTrans.FindChild("attack").gameObject;
                    armoryEvent.FenceInfo[i].curAttackText = weaponTrans.FindChild("attack").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].attackTo = weaponTrans.FindChild("attackTO").gameObject;
                    armoryEvent.FenceInfo[i].attackCur = weaponTrans.FindChild("attackTO").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].attackMax = weaponTrans.FindChild("attackTO").FindChild("valueTo").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].buyBtn = weaponTrans.FindChild("buyBtn").gameObject;
                    armoryEvent.FenceInfo[i].buyBtnType = weaponTrans.FindChild("buyBtn").FindChild("moneyIcon").GetComponent<UISprite>();
                    armoryEvent.FenceInfo[i].buyBtnCost = weaponTrans.FindChild("buyBtn").FindChild("value").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].upgradeBtn = weaponTrans.FindChild("upGradeBtn").gameObject;
                    armoryEvent.FenceInfo[i].upgradeBtnLabel = weaponTrans.FindChild("upGradeBtn").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].lockObj = weaponTrans.FindChild("lock").gameObject;
                    armoryEvent.FenceInfo[i].lockObjDes = weaponTrans.FindChild("lock").FindChild("Label").GetComponent<UILabel>();
                    armoryEvent.FenceInfo[i].discount = weaponTrans.FindChild("discount").gameObject;
                    armoryEvent.FenceInfo[i].discountText = weaponTrans.FindChild("discount").FindChild("Label").GetComponent<UILabel>();
                    // This is the last field of the last entry. After this line Update returns,
                    // and it runs again only once isStart is set to true.
                    armoryEvent.FenceInfo[i].selectLight = weaponTrans.FindChild("selectLight").gameObject;
                }
            }
        }
    }
}
