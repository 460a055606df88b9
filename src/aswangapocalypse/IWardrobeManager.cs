/*
 * Declares the wardrobe contract: items addressed by integer index, with name, description, price,
 * power-up id, acquired status, equip type, URL and id getters, plus buy, equip, unequip and save
 * calls.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public interface IWardrobeManager
    {
        int totalCount { get; set; }
        void InitItems();
        void GetWardrobeItems();
        void SetWardrobes();
        string GetNameByIndex(int x);
        string GetDescriptionByIndex(int x);
        int GetPriceByIndex(int x);
        int GetPowerUpId(int x);
        int GetAquiredStatusByIndex(int x);
        bool BuyWardrobe(int x);
        void EquipWardrobe(int x);
        void UnEquipWardrobe(int x);
        int GetEquipTypeByIndex(int x);
        void SaveWardrobesBoughtByPlayers();
        string GetStringURLByIndex(int x);
        int GetIDByIndex(int x);

    }
}
