/*
 * A card holding a name, description, skill type and rarity, plus three actions kept in order in a
 * fixed array; the constructor does not check them for null.
 */
using System;

public class Card
{
    public string name;
    public string describe;
    public TypeData.SkillType skillType;
    public TypeData.Rarity rarity;
    public Action[] actions;

    public Card(string name, string describe, TypeData.SkillType skillType, TypeData.Rarity rarity, Action actions0, Action actions1, Action actions2)
    {
        this.name = name;
        this.describe = describe;
        this.rarity = rarity;
        this.skillType = skillType;

        actions = new Action[3];

        actions[0] = actions0;
        actions[1] = actions1;
        actions[2] = actions2;
    }
}
