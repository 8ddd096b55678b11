using UnityEngine;

/// <summary>
/// Base type for archive extraction that reports progress as a total count, a done count and a
/// Status.
/// </summary>
public abstract class CZipExtractImpl{

    public enum Status : int
    {
        None = 0,
        Extracting,
        Complete,
        Error,
    }

	
	protected int total_count = 0;
	protected int extract_count = 0;
    protected Status status = Status.None;
	
	
#region 外部静态管理方法
	/// <summary>
	/// Always builds the Android implementation, on every platform.
	/// </summary>
	public static CZipExtractImpl Create()
	{        
        return new CZipExtractImpl_Android();  //Android
    }
    #endregion

#region 解压功能相关
	/// <summary>
	/// 开始解压后，获取文件总数量
	/// </summary>
	/// <value>The file count.</value>
	public int FileCount
	{
		get{
			return total_count;
		}
	}
	
	/// <summary>
	/// 获取已经解压的文件的数量
	/// </summary>
	/// <value>The already unzip count.</value>
	public int ExtractAlready
	{
		get{
			return extract_count;
		}
	}
	
	
	/// <summary>
	/// Begins extraction and returns the total file count, which is also what FileCount reports.
	/// </summary>
	public abstract int Start();

    /// <summary>
    /// 检查目前的状态
    /// 当在解压文件后，向外汇报状态，以及当前已经解压的文件的数量
    /// </summary>
    /// <param name="extract_count">Extract_count.</param>
    public abstract Status CheckStatus(ref int extract_count);
	
#endregion
}
