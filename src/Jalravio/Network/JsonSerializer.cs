/*
 * Data types for network JSON: JsonBase<T> wraps a reply as a status code, a message and a typed
 * payload, and Rank holds one leaderboard row as three strings.
 */
namespace Jalravio.Network
{
	class JsonSerializer
	{
	}

	public class JsonBase<T>
	{
		public int status_code{get;set;}  //是否成功
		public string status_msg{get;set;}  //错误原因 
		public T data{get;set;}  //返回数据		
	}

	public class TestData{

		public int id{get;set;}
		public string name{get;set;}

	}

    public class Rank
    {
        public Rank(string name , string score, string rank)
        {
            strName = name;
            strScore = score;
            strRank = rank;
        }
        //玩家姓名
        public string strName;
        //玩家积分
        public string strScore;
        //玩家具体排位
        public string strRank;
    }
}
