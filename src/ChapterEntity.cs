/// <summary>
/// Text for one chapter. InitChapter fills all three members for chapters 1 to 5.
/// </summary>
public class ChapterEntity
{
    public ChapterEntity()
    {
    }
    /// <summary>
    /// 章节名称
    /// </summary>
    public string Name { get; set; }
	/// <summary>
	/// 章节title
	/// </summary>
	/// <value>The title of the chapter</value>
	public string title { get; set; }
	/// <summary>
	/// 章节简介
	/// </summary>
	/// <value>章节简介</value>
	public string summary { get; set; }
}
