/*
 * Drives a monster info panel: each ClickM button handler funnels into DisplayMonster, which fills
 * the attack-name, description and kill-count labels for one monster index and shows only that
 * monster's display object. Start selects index 0 so the panel opens already filled in. Kill
 * counts are read from ObscuredPrefs under the key "m" followed by the index.
 */
using UnityEngine;

public class MonsterInfoManager : MonoBehaviour
{
    public GameObject[] monsterDisplay;
    public UILabel kills;

    public UILabel attackName;
    public UILabel description;

    /// <summary>
    /// Indexed by monster id in DisplayMonster; this array and stringAttackName both hold six
    /// entries, so ids 0 to 5 are valid.
    /// </summary>
    private string[] stringDescriptions =
        {
            "Moves around to knock out struggling people.",
            "Shoots cooked kernels that knocks out anything they hit.",
            "Shoots 3 seeds that travels in a straight trajectory.",
            "The energy it discharges destroys anything it touches.",
            "Slings young eggplants that collide with anything they hit.",
            "Shoots needles that travel in a straight trajectory."
 
        };

    private string[] stringAttackName =
        {
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
        };
	void Start () 
    {
        ClickM0();

        
	}
	
	void Update () {
	
	}

    public void ClickM0()
    {
        DisplayMonster(0);
    }

    public void ClickM1()
    {
        DisplayMonster(1);
    }

    public void ClickM2()
    {
        DisplayMonster(2);
    }

    public void ClickM3()
    {
        DisplayMonster(3);
    }

    public void ClickM4()
    {
        DisplayMonster(4);
    }

    public void ClickM5()
    {
        DisplayMonster(5);
    }

    public void ClickM6()
    {
        DisplayMonster(5);
    }

    /// <summary>
    /// For example, id 2 reads entry 2 of both arrays and the key "m2", then the loop turns on
    /// monsterDisplay[2] and turns off every other entry.
    /// </summary>
    private void DisplayMonster(int id)
    {
        attackName.text = stringAttackName[id];
        description.text = stringDescriptions[id];
        kills.text = "Kills: "  +  CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("m" + id.ToString());
        for (int i = 0 ; i < monsterDisplay.Length ; i ++)
        {
            if (id == i)
            {
                monsterDisplay[i].SetActive(true);
            }
            else
            {
                monsterDisplay[i].SetActive(false);
            }
        }
    }

}
