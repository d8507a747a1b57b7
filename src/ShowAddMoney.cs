/*
 * Turns gold changes, hits and special zombies into floating UI. The gold methods pass the amount
 * to Money.Instance first, then the shared Show helper copies a template, sets its text, restarts
 * its tween and destroys the copy after showTime.
 */
using UnityEngine;

/// <summary>
/// The battle's floating numbers: gold spent on a shot and gold dropped by a kill (both go through the
/// wallet), damage dealt, and the mark over special zombies. moneyShow and hitShow are inactive
/// templates whose copies fade out over showTime.
/// </summary>
public class ShowAddMoney : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a later instance replaces it.
    /// </summary>
    public static ShowAddMoney Instance;

    public MoneyShow moneyShow;
    public MoneyShow hitShow;
    public GameObject specialMark;
    public float showTime = 1f;

    void Awake()
    {
        Instance = this;
    }

    public void ReduceMoneyShow(int _cost)
    {
        // The minus figure appears only when LevelGoldChange returns 1, but the gold change is
        // made either way.
        if (Money.Instance.LevelGoldChange(-_cost) == 1 && moneyShow)
        {
            Show(moneyShow, moneyShow.transform.position, "-" + _cost);
        }
    }

    public void AddMoneyShow(Vector3 _position, int _gold)
    {
        Money.Instance.LevelGoldChange(_gold);
        if (moneyShow)
        {
            Show(moneyShow, _position, "+" + _gold);
        }
    }

    public void HitEnemyShow(Vector3 _position, int _damage, bool _isCrit)
    {
        if (hitShow)
        {
            MoneyShow show = Show(hitShow, _position, _damage.ToString());
            if (_isCrit)
            {
                show.moneyNum.color = Color.yellow;
                show.transform.localScale *= 1.5f;
            }
        }
    }

    public void InitSpecialZombie(MonsterBlood _monsterBlood)
    {
        if (specialMark)
        {
            _monsterBlood.uiSpecial = Instantiate(specialMark) as GameObject;
            _monsterBlood.uiSpecial.transform.parent = _monsterBlood.transform;
            // Copies the template's local offset so the mark sits at the same spot over each
            // monster.
            _monsterBlood.uiSpecial.transform.localPosition = specialMark.transform.localPosition;
            _monsterBlood.uiSpecial.SetActive(true);
        }
    }

    private MoneyShow Show(MoneyShow _template, Vector3 _position, string _text)
    {
        GameObject item = Instantiate(_template.gameObject, _position, _template.transform.rotation) as GameObject;
        // The copy is parented under the template's parent so it stays in the same UI hierarchy,
        // and it is activated because the template is inactive.
        item.transform.parent = _template.transform.parent;
        item.SetActive(true);
        MoneyShow show = item.GetComponent<MoneyShow>();
        show.moneyNum.text = _text;
        if (show.tweenA)
        {
            // Resetting first makes each copy play its fade from the start.
            show.tweenA.ResetToBeginning();
            show.tweenA.PlayForward();
        }
        Destroy(item, showTime);
        return show;
    }
}
