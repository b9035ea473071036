/*
 * Backs the injection waste view. "QueryList" pages records through InjectionRecordBLL.SearchInfo,
 * and "SaveInfo" updates the cycle and weight figures on an existing record. Each action replies
 * with the BLL's text or "true"/"false".
 */
using System.Web;
using MESClassLibrary.BLL.Injection;
using MESWebSite.CommonClass;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
	/// <summary>
	/// InjectionWasteRecordHandler 的摘要说明
	/// </summary>
	public class InjectionWasteRecordHandler : IHttpHandler
	{
		HttpRequest Request = null;
		HttpResponse Response = null;
		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/plain";
			this.Request = context.Request;
			this.Response = context.Response;

			string action = Request.Params["method"];
			switch (action)
			{
				case "QueryList":
					QueryList();
					break;
				case "SaveInfo":
					SaveInfo();
					break;
			}
		}

		public bool IsReusable
		{
			get
			{
				return false;
			}
		}

		#region ==注塑记录查询==
		private void QueryList()
		{
			string page = this.Request.Params["page"];
			string rows = this.Request.Params["rows"];
			string StartTime = this.Request.Params["StartTime"];
			string EndTime = this.Request.Params["EndTime"];
			string StationID = this.Request.Params["StationID"];
			if (string.IsNullOrEmpty(page))
			{
				page = "0";
			}
			if (string.IsNullOrEmpty(rows))
			{
				rows = "15";
			}

			InjectionRecordBLL kpb = new InjectionRecordBLL();
			// Calls SearchInfo, not SearchInfoAll, with the same defaults as the injection record
			// list: page "0" and 15 rows when absent.
			Response.Write(kpb.SearchInfo(page, rows, StartTime, EndTime, StationID));
			Response.End();
		}
		#endregion

		#region ==注塑记录保存==
		private void SaveInfo()
		{
			// There is no add branch. The posted ID is copied straight onto the entity, and the
			// save always goes to UpdateWasteInfo.
			string ID = this.Request.Params["ID"];
			string RealCycle = this.Request.Params["RealCycle"];
			string JK_Weight = this.Request.Params["JK_Weight"];
			string Waste_Weight = this.Request.Params["Waste_Weight"];
			InjectionRecordBLL ib = new InjectionRecordBLL();
			tb_Product_Injection_w tr = new tb_Product_Injection_w();
			tr.ID = ID;
			decimal RealCycle_result=0;
			// Each figure is parsed with the server's current culture. A blank or unparsable value
			// becomes 0; for example, "abc" for RealCycle stores 0m, and a missing JK_Weight
			// stores 0.0.
			decimal.TryParse(RealCycle, out RealCycle_result);
			tr.RealCycle = RealCycle_result;
			double JK_Weight_result=0;
			double.TryParse(JK_Weight, out JK_Weight_result);
			tr.JK_Weight = JK_Weight_result;
			double Waste_Weight_result=0;
			double.TryParse(Waste_Weight, out Waste_Weight_result);
			tr.Waste_Weight = Waste_Weight_result;
			Response.Write(ib.UpdateWasteInfo(tr) ? "true" : "false");
			Response.End();
		}
		#endregion
	}
}
