/*
 * Builds an item-number-to-order table once, when the singleton is constructed, picked by the
 * manager's SMS channel string, then serves lookups by item number or order name. An unmatched
 * channel leaves the table null, so every lookup returns null without a warning.
 */
using UnityEngine;
using System.Collections.Generic;


public class COrderConfig : ISingleton<COrderConfig> {
	
	private Dictionary<int,Calratec.COrderData> OrderTable_;
	
	// OrderConfig Init Here
	public COrderConfig()
	{
		OrderTable_ = new Dictionary<int, Calratec.COrderData>();
		// Overwrites the empty dictionary from the line above, so an unknown channel leaves the
		// table null rather than empty.
		OrderTable_ = GetOrderByOrder(ISingleton<CGameOrderManager>.instance.sms_order_channel);
	}

    private Dictionary<int, Calratec.COrderData> GetIosOrder()
	{
		return ISingleton<COrderIosConfig>.instance.GetOrderTable();
	}

	private Dictionary<int, Calratec.COrderData> GetOrderByOrder(string id)
	{
        // Matches exact, case-sensitive strings; anything else falls through to null.
        switch (id)
		{
        case "mm_10086":
            return ISingleton<COrderMMConfig>.instance.GetOrderTable();
		case "wo_app":
			return ISingleton<COrderWoConfig>.instance.GetOrderTable();
        case "play_telecom":
            return ISingleton<COrderEgameConfig>.instance.GetOrderTable();
        case "g_10086":
            return ISingleton<COrderG10086Config>.instance.GetOrderTable();
		}

		return null;
	}

	// Fetch Order by ItemID 
	public Calratec.COrderData GetOrderByItemID(int itemId)
	{
        if (OrderTable_ == null)
			return null;

        if (OrderTable_.ContainsKey(itemId))
            return OrderTable_[itemId];

		Logger.w("the order" + itemId + " is error!");

		return null;
	}
	
	// Fetch Order by Order Name
	public Calratec.COrderData GetOrderByOrderName(string name)
	{
        if (OrderTable_ == null)
			return null;

        // Linear scan; if two orders share a name, the first in dictionary enumeration order is
        // returned.
        foreach (KeyValuePair<int, Calratec.COrderData> pair in OrderTable_)
		{
			if (pair.Value.OrderName == name)
				return pair.Value;
		}

		Logger.w("the order" + name + " is error!");

		return null;
	}

    /// <summary>
    /// Returns the live table, so changes made by callers affect later lookups.
    /// </summary>
    public Dictionary<int, Calratec.COrderData> GetOrderTable()
	{
		return OrderTable_;
	}
}
