namespace GameDataEditor
{
    /// <summary>
    /// One level of the level table: its time, the time left needed for 1, 2 and 3 stars, the money
    /// per star and per second left, the stars won, whether it is open and the city it plays in.
    /// </summary>
    public class GDELevelDataData
    {
        public string Key;
        public float Time;
        public float g1st;
        public float g2st;
        public float g3st;
        public int money;
        public int exmoney;
        public int nowStars;
        public bool isunlcok;
        public string belongscene;
    }
}
