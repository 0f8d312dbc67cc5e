/// <summary>
/// Plain data for one level: chapter and level IDs, wave count, two double stats and a scene name.
/// </summary>
public class LevelEntity
{
    public LevelEntity()
    {
    }
    //章节ID
    public int ChapterID { get; set; }
    //关卡ID
    public int LevelID { get; set; }
    //关卡总波次数量
    public int WaveCount { get; set; }
    //关卡怪物的攻击力
    public double Gongji{ get; set; }
    //关卡怪物的血量
    public double Xueliang { get; set; }
    //关卡场景名称
    public string SenceName { get; set; }
}
