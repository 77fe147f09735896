/*
 * Filled by JsonConvert: an id, a name, showUrl and marker/content URL pairs.
 */
using System.Collections.Generic;

public class ARDataset
{
    public class Entry
    {
        public string marker;
        public string content;
    }

    public string id;
    public string name;
    public string showUrl;
    public List<Entry> contents;
}
