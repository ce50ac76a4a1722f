namespace SQLData
{
    /// <summary>
    /// 事务访问对象（DbHelper.DbTran）；本库未调用其成员
    /// </summary>
    public class DbTrans
    {
    }
}
