/*
 * Serves the injection-record grid over plain-text HTTP. ProcessRequest reads the "method"
 * parameter and routes the request to a listing, save or delete routine. Each routine reads its
 * own fields, passes them to InjectionRecordBLL, and writes either the listing it gets back or the
 * literal "true"/"false" before ending the response.
 */
using System;
using System.Web;
using MESClassLibrary.BLL.Injection;
using MESClassLibrary.EFModel;
using MESWebSite.CommonClass;

namespace MESWebSite.HttpHandlers
{
	/// <summary>
	/// InjectionRecordHandler 的摘要说明
	/// </summary>
	public class InjectionRecordHandler : IHttpHandler
	{
		/// <summary>
		/// Set at the start of ProcessRequest and read by every routine. They hold one request's
		/// objects only, because IsReusable is false and so each request gets a new handler.
		/// </summary>
		HttpRequest Request = null;
		HttpResponse Response = null;

		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/plain";
			this.Request = context.Request;
			this.Response = context.Response;

			// A missing or unknown method value matches no case, and the reply is an empty
			// text/plain body.
			string action = Request.Params["method"];
			switch (action)
			{
				case "QueryList":
					QueryList();
					break;
				case "SaveInfo":
					SaveInfo();
					break;
				case "DelInfo":
					DelInfo();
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
			// Missing paging values fall back to page "0" and 15 rows. The time and station
			// filters go through as given, possibly null.
			if (string.IsNullOrEmpty(page))
			{
				page = "0";
			}
			if (string.IsNullOrEmpty(rows))
			{
				rows = "15";
			}

			InjectionRecordBLL kpb = new InjectionRecordBLL();
			Response.Write(kpb.SearchInfoAll(page, rows, StartTime, EndTime, StationID));
			Response.End();
		}
		#endregion

		#region ==注塑记录保存==
		private void SaveInfo()
		{
			string ID = this.Request.Params["ID"];
			string StationID = this.Request.Params["StationID"];
			string workClass = this.Request.Params["workClass"];
			string JK_Weight = this.Request.Params["JK_Weight"];
			string Waste_Weight = this.Request.Params["Waste_Weight"];
            string RecordDate = this.Request.Params["RecordDate"];
            string StockNo = this.Request.Params["StockNo"];
            string PartNo = this.Request.Params["PartNo"];
			InjectionRecordBLL ib = new InjectionRecordBLL();
			tb_Injection_Record tr = new tb_Injection_Record();
			tr.StationID = StationID;
			tr.workClass = workClass;
			int JK_Weight_int_result=0;
			// TryParse leaves 0 for a blank or non-integer weight, so "12.5" or "" is stored as 0
			// rather than rejected.
			int.TryParse(JK_Weight, out JK_Weight_int_result);
			tr.JK_Weight = JK_Weight_int_result;
			int Waste_Weight_int_result=0;
			int.TryParse(Waste_Weight,out Waste_Weight_int_result);
			tr.Waste_Weight = Waste_Weight_int_result;
			// Convert.ToDateTime gives DateTime.MinValue for a null date and throws on a malformed
			// one, which stops the request before anything is saved.
			tr.RecordDate = Convert.ToDateTime(RecordDate);
            tr.StockNo = StockNo;
            tr.PartNo = PartNo;
			// ID "0" marks a new record, which gets a fresh GUID key. Any other ID updates that
			// record.
			if (ID == "0")
			{
				tr.ID = Guid.NewGuid().ToString();
				Response.Write(ib.AddInfo(tr) ? "true" : "false");
			}
			else
			{
				tr.ID = ID;
				Response.Write(ib.UpdateInfo(tr) ? "true" : "false");
			}
			Response.End();
		}
		#endregion

		#region ==注塑记录删除==
		private void DelInfo()
		{
			string ID = this.Request.Params["ID"];
			InjectionRecordBLL ib = new InjectionRecordBLL();
			tb_Injection_Record tr = new tb_Injection_Record();
			tr.ID = ID;
			Response.Write(ib.DeleteInfo(tr) ? "true" : "false");
			Response.End();
		}
		#endregion
	}
}
