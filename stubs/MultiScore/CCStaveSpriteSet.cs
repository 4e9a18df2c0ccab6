// Stand-in for the maker's stave sprite atlas (CCStaveSpriteSet): the sprites the tab stave and chord diagrams are built from, loaded
// from Resources "Stave/..." (blank placeholders when the art is not shipped), and a holder node that setOnParent puts under a screen.
using System.Collections.Generic;
using UnityEngine;

public class CCStaveSpriteSet
{
    public Sprite unitBarSprite;
    public Sprite deadSprite;
    public Sprite dottedSprite;
    public Sprite doubleDottedSprite;
    public Sprite noteBackgroundSprite;
    // Finger dots "c1".."c4".
    public Dictionary<string, Sprite> allSpriteMap = new Dictionary<string, Sprite>();
    // Open "o", muted "x" and "-" marks.
    public Dictionary<string, Sprite> chordLetterSpriteMap = new Dictionary<string, Sprite>();
    // Chord grids "{strings}x{rows}".
    public Dictionary<string, Sprite> chordTableSpriteMap = new Dictionary<string, Sprite>();
    // Digits "0".."9".
    public Dictionary<string, Sprite> noteNumSpriteMap = new Dictionary<string, Sprite>();

    private GameObject m_node;

    public CCStaveSpriteSet()
    {
        unitBarSprite = Load("unitBar");
        deadSprite = Load("dead");
        dottedSprite = Load("dotted");
        doubleDottedSprite = Load("doubleDotted");
        noteBackgroundSprite = Load("noteBackground");
        for (int i = 1; i <= 4; i++)
        {
            allSpriteMap["c" + i] = Load("c" + i);
        }
        foreach (string letter in new[] { "x", "o", "-" })
        {
            chordLetterSpriteMap[letter] = Load("chordLetter_" + letter);
        }
        foreach (int strings in new[] { 4, 6 })
        {
            for (int rows = 4; rows <= 6; rows++)
            {
                string key = strings + "x" + rows;
                chordTableSpriteMap[key] = Load("chordTable" + key);
            }
        }
        for (int i = 0; i < 10; i++)
        {
            noteNumSpriteMap[i.ToString()] = Load("noteNum" + i);
        }
    }

    // Moves the sprite holder node under `parent` (made on first use).
    public void setOnParent(GameObject parent)
    {
        if (m_node == null)
        {
            m_node = new GameObject("CCStaveSpriteSet", typeof(RectTransform));
            m_node.SetActive(false);
        }
        m_node.transform.SetParent(parent.transform, false);
    }

    private static Sprite Load(string name)
    {
        return Resources.Load<Sprite>("Stave/" + name);
    }
}
