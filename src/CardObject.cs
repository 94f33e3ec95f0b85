using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌控制类
/// </summary>
public class CardObject : MonoBehaviour
{
    public Text nameText;
    public Text describeText;
    public Card card;

    /// <summary>
    /// 显示卡牌
    /// </summary>
    public void Init(Card card)
    {
        this.card = card;
        nameText.text = card.name;
        describeText.text = card.describe;
    }

    /// <summary>
    /// 出牌：the slot's button calls this when clicked.
    /// </summary>
    public void OnClick()
    {
        GameController.main.player.useCard = card;
        GameController.main.Do();
    }
}
