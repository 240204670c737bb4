/*
 * Request payload that pairs one PtDiabeteRequestDTO with a list of PtDiabeteAusilioRequestDTO
 * items; both are plain settable references and stay null until assigned.
 */
namespace WelvaVio;

public class InsertPtDiabeteRequestDTO
{
	private PtDiabeteRequestDTO _ptDiabete;

	private System.Collections.Generic.List<PtDiabeteAusilioRequestDTO> _ptDiabeteAusilioList;

	public PtDiabeteRequestDTO ptDiabete
	{
		get
		{
			return _ptDiabete;
		}
		set
		{
			_ptDiabete = value;
		}
	}

	public System.Collections.Generic.List<PtDiabeteAusilioRequestDTO> ptDiabeteAusilioList
	{
		get
		{
			return _ptDiabeteAusilioList;
		}
		set
		{
			_ptDiabeteAusilioList = value;
		}
	}
}
