namespace BelsaNor
{
    /// <summary>
    /// What a tree node stands for, kept in its Tag: the kind of source ("Outlook" or "OST/PST"),
    /// the profile name or file path, the root id of the source, the store id and the folder id.
    /// </summary>
    public class FolderIdGetSet
    {
        public string Type { get; set; }
        public string Path { get; set; }
        public string RootID { get; set; }
        public string StoreId { get; set; }
        public string FolderId { get; set; }
    }
}
