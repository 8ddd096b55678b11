/*
 * Reports a fixed total of 100 files and always returns Extracting.
 */
using UnityEngine;

public class CZipExtractImpl_Windows : CZipExtractImpl
{	
	public override int Start ()
	{
		this.total_count = 100;
		return total_count ;
	}
	public override Status CheckStatus (ref int extrace_count)
	{
		extrace_count = 100;
		return CZipExtractImpl.Status.Extracting;
	}
}
