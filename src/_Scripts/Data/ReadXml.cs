/*
 * Fills tipsAll once, on first use of the class, from the Tips text resource. Each element under a
 * level's tool becomes an entry keyed by the level id, tool name and element tag run together,
 * e.g. 1, Jug and T give 1JugT.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ReadXml
{
    // key: level + tool name + language ("中国", "美国", "日本")
    public static Dictionary<string, string> tipsAll = ReadTips();

    static Dictionary<string, string> ReadTips()
    {
        Dictionary<string, string> tips = new Dictionary<string, string>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Tips").text);
        foreach (XmlElement level in doc.DocumentElement.SelectNodes("level"))
        {
            foreach (XmlElement tool in level.SelectNodes("tool"))
            {
                foreach (XmlElement tip in tool.SelectNodes("*"))
                {
                    // A repeated key keeps the later element's text.
                    tips[level.GetAttribute("id") + tool.GetAttribute("name") + tip.Name] = tip.InnerText;
                }
            }
        }
        return tips;
    }
}
