/*
 * Keeps inbox messages as one JSON object mapping id to message in PlayerPrefs. Every change reads
 * the whole object, edits it and writes it all back, so no copy is kept between calls.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The inbox messages, kept by id as JSON in PlayerPrefs under SGUtil.SLOT_INBOX.
/// </summary>
public class InboxManager : Singleton<InboxManager>
{
    /// <summary>
    /// A sortable 24-hour form, so texts in it compare in time order.
    /// </summary>
    private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

    /// <summary>
    /// Saves the gift messages of the first run.
    /// </summary>
    public void createVirtualMessage()
    {
        string created = DateTime.Now.ToString(DATE_FORMAT);
        // Messages expire 30 days after they are made, in local time.
        string expired = DateTime.Now.AddDays(30).ToString(DATE_FORMAT);
        Dictionary<string, MessageViewObject> items = new Dictionary<string, MessageViewObject>();
        items["1"] = new MessageViewObject { id = "1", type = 1, gold = 5000, created_date = created, expired_date = expired, message = "Welcome! Here is a gift of 5000 gold to start with." };
        items["2"] = new MessageViewObject { id = "2", type = 2, gold = 5, created_date = created, expired_date = expired, message = "And a gift of 5 diamonds." };
        // Replaces whatever inbox was saved rather than adding to it.
        Save(items);
    }

    public Dictionary<string, MessageViewObject> getItemData()
    {
        string json = PlayerPrefs.GetString(SGUtil.SLOT_INBOX);
        // A missing key reads as empty, which gives an empty inbox.
        if (string.IsNullOrEmpty(json))
        {
            return new Dictionary<string, MessageViewObject>();
        }
        return (Dictionary<string, MessageViewObject>)JsonReader.Deserialize(json, typeof(Dictionary<string, MessageViewObject>));
    }

    public void Remove(string id)
    {
        Dictionary<string, MessageViewObject> items = getItemData();
        // Removing an absent id leaves the messages unchanged, yet the inbox is still written
        // back.
        items.Remove(id);
        Save(items);
    }

    private void Save(Dictionary<string, MessageViewObject> items)
    {
        PlayerPrefs.SetString(SGUtil.SLOT_INBOX, JsonWriter.Serialize(items));
    }
}
