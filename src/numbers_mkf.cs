/*
 * Shows a ulong as a row of digit sprites. The value is split into decimal digits, each digit
 * loads a sprite from Resources named name plus the digit, and leading zeros are hidden. Sprites
 * are laid out right to left from the origin. Update redoes the layout only when the spacing
 * changes and the digits only when atai changes, so callers just write atai.
 */
using UnityEngine;

public class numbers_mkf : MonoBehaviour
{
    public ulong atai;
    public ulong atai_last;
    public int[] suuji = new int[20];
    public float suujispace = 0.3f;
    float suujispacelast;
    public float suujidigitspace = 0.1f;
    public int suujidigitnum = 4;
    public SpriteRenderer[] suujis;
    public SpriteRenderer[] digits;
    public string name = "number_000";

    void Start()
    {
        sortt();
        all_koushin();
    }

    void sortt()
    {
        // suujispacelast starts at 0, so the first call lays out unless suujispace is 0.
        if (suujispace != suujispacelast)
        {
            Vector3 pos = Vector3.zero;
            // suujis must be at least as long as suuji.
            for (int i = 0; i < suuji.Length; i++)
            {
                Vector3 poss = pos;
                // Index 0, the ones digit, is rightmost; e.g. spacing 0.3 puts the hundreds digit
                // at x -0.6.
                poss.x = -suujispace*i;
                suujis[i].transform.localPosition = poss;
            }
            suujispacelast = suujispace;
        }
    }
    void changenumber()
    {
        // Split at 10^8 so each half fits in an int; e.g. 1234567890 gives hfnara 34567890 and
        // hfmoto 12, so suuji[0..7] = 0,9,8,7,6,5,4,3 and suuji[8..9] = 2,1.
        int hfnara = (int)(atai % 100000000);
        int hfmoto = (int)(atai / 100000000);

        suuji[0] = hfnara % 10;
        suuji[1] = (hfnara % 100) / 10;
        suuji[2] = (hfnara % 1000) / 100;
        suuji[3] = (hfnara % 10000) / 1000;
        suuji[4] = (hfnara % 100000) / 10000;
        suuji[5] = (hfnara % 1000000) / 100000;
        suuji[6] = (hfnara % 10000000) / 1000000;
        suuji[7] = (hfnara % 100000000) / 10000000;
        suuji[8] = (hfnara % 100000000) / 10000000;
        suuji[8] = hfmoto % 10;
        suuji[9] = (hfmoto % 100) / 10;
        suuji[10] = (hfmoto % 1000) / 100;
        suuji[11] = (hfmoto % 10000) / 1000;
        suuji[12] = (hfmoto % 100000) / 10000;
        suuji[13] = (hfmoto % 1000000) / 100000;
        suuji[14] = (hfmoto % 10000000) / 1000000;
        suuji[15] = (hfmoto % 100000000) / 10000000;
        suuji[16] = (hfmoto % 1000000000) / 100000000;
    }

    void changegraphic()
    {
        for (int i = 0; i < suuji.Length; i++)
        {
            // Stops at the first empty slot, leaving later sprites unchanged.
            if (suujis[i] == null) { return; }
            string namee = name + suuji[i].ToString();
            suujis[i].sprite = Resources.Load<Sprite>(namee);
            // Colour bands by index: 4–7 orange, 8–11 red, 12 and up magenta; 0–3 keep their
            // colour.
            if (i >= 4 && i < 8)
            {
                suujis[i].color = new Color(1, 0.6f, 0);
            }
            if (i >= 8 && i < 12)
            {
                suujis[i].color = Color.red;
            }
            if (i >= 12)
            {
                suujis[i].color = Color.magenta;
            }
        }
    }

    void searchzero()
    {
        bool kuriage = false;
        // Walks from the highest digit down, and once a nonzero digit is seen every lower one
        // stays visible. Index 0 is never touched, so 0 still shows one digit and 305 shows
        // indices 0 to 2.
        for (int i = suuji.Length - 1; i > 0; i--)
        {
            if (suuji[i] != 0)
            {
                kuriage = true;
            }
            if (!kuriage)
            {
                suujis[i].GetComponent<Renderer>().enabled = false;
            }
            if (kuriage)
            {
                suujis[i].GetComponent<Renderer>().enabled = true;
            }
        }
    }

    void all_koushin()
    {
        changenumber();
        changegraphic();
        searchzero();
        // Recording the value lets Update skip redraws until atai changes.
        atai_last = atai;
    }

    void Update()
    {
        sortt();
        if (atai_last != atai)
        {
            all_koushin();
        }
    }
}
