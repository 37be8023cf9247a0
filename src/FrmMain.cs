/*
 * Reads pending bills and their supervision codes through stored procedures, uploads them for each
 * configured enterprise, and writes each outcome back through the same procedures. Uploads run on
 * timer1's one-second ticks. Load reads the ini file into static settings and into the enterprise
 * list (serverList). GetReg checks registration on a worker thread and starts the timer if it
 * passes. The periodic upload, the manual partner-code refresh and the daily partner-code refresh
 * all claim the shared isOver flag with Interlocked.Exchange, so only one of them runs at a time.
 * Background work reports through WriteLogClass.Queue, which tiLog drains into the list box and a
 * daily log file.
 */
using DataTransport;
using DataTransport.Code;
using MessageBoxShowSpace;
using Microsoft.Win32;
using MsfxPrpgram.HaYaoJiTuan;

using SelectForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using WMS;
using WMS.Class;

using EMCExport;

namespace MsfxPrpgram
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// 运行状态
        /// </summary>
        private int isOver = 1;
        /// <summary>
        /// 是否停止
        /// </summary>
        private bool isCancel = false;

        /// <summary>
        /// 整点运行间隔
        /// </summary>
        private int intervalH = 0;

        /// <summary>
        /// 单次运行间隔
        /// </summary>
        private int intervalM = 10;
        /// <summary>
        /// 当前企业
        /// </summary>
        private string currentCom = "";
        /// <summary>
        /// 码上放心流程过程
        /// </summary>
        private readonly string procMsfx = "LJT_MSFX_Auto";
        /// <summary>
        /// 哈药接口流程
        /// </summary>
        private readonly string procHyjt = "LJT_HYJT_Auto";

        /// <summary>
        /// Number of one-second timer1 ticks between upload passes. Load replaces this default with
        /// the ini Timer/Hour value times 60, so that value is read as minutes: 5 gives 300 ticks,
        /// one pass every five minutes.
        /// </summary>
        private int updateTimeNum = 3600;

        /// <summary>
        /// Derived from the ini Timer/Minute value the same way (value times 60, with 0 or missing
        /// read as 1). Only Load and TsbDownLoadTime_Click assign it in this form.
        /// </summary>
        private int downTimeNum = 60;

        /// <summary>
        /// 数据库访问帮助类
        /// </summary>
        private readonly SqlExec sqlHelper = new SqlExec();

        /// <summary>
        /// 配置文件
        /// </summary>
        private Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));
        
        /// <summary>
        /// Holds one Method per enterprise row read in Load. Each carries its own credentials and
        /// ErpEntId, and every upload or partner-code job loops over this list in order.
        /// </summary>
        private List<Method> serverList = new List<Method>();
        /// <summary>
        /// 是否启用码上放心档案上传
        /// </summary>
        private bool isMsfx;
        /// <summary>
        /// 是否启用哈药集团档案
        /// </summary>
        private bool isHyjt;

        /// <summary>
        /// Written by GetReg's worker from register.GetReg(). Most menu handlers refuse to act
        /// while it is false.
        /// </summary>
        bool isRegisiter = false;
        /// <summary>
        /// Registration checker, called only from GetReg.
        /// </summary>
        private readonly Register register = new Register();
        public FrmMain()
        {
            // InitializeComponent creates tiLog and tiMchk already enabled, so log draining and
            // the daily 07:50 check run from construction on, while timer1 waits for GetReg or the
            // start button.
            InitializeComponent();
        }

        /// <summary>
        /// 添加运行日志
        /// </summary>
        /// <param name="message"></param>
        public void AddRunningInfo(string message)
        {
            // Background workers can reach this method, so a call made off the UI thread is re-run
            // synchronously on the UI thread through Invoke before the list box is touched.
            if (lstRunningInfo.InvokeRequired)
            {
                Invoke(new Action<string>(AddRunningInfo), new object[] { message });
                return;
            }
            // Each line is prefixed with a seconds-resolution timestamp and a tab.
            message = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message;
            lstRunningInfo.BeginUpdate();
            lstRunningInfo.Items.Add(message);
            // Keeps at most 100 lines: adding the 101st removes the oldest one.
            if (lstRunningInfo.Items.Count > 100)
            {
                lstRunningInfo.Items.RemoveAt(0);
            }
            lstRunningInfo.EndUpdate();
            // Selecting the last item scrolls the newest line into view.
            lstRunningInfo.SelectedIndex = lstRunningInfo.Items.Count - 1;
        }

        /// <summary>
        /// 定时器触发
        /// 上传码上放心与哈药集团单据监管码信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {

            // intervalH counts ticks down to the next pass. It starts at 0, so the first tick
            // after timer1 starts runs a pass at once; the next pass then waits updateTimeNum
            // ticks, for example 300 ticks with Hour=5.
            if (intervalH <= 0)
            {
                // The countdown is reloaded before the work starts, so it keeps running while the
                // pass is still going. If a pass outlasts the interval, the next due tick finds
                // isOver taken and that pass is dropped.
                intervalH = updateTimeNum;
                // The pass runs on a thread-pool thread through the delegate's BeginInvoke so the
                // UI stays responsive. No callback is supplied and the result is never awaited.
                new Action(() =>
                {
                    // Exchange sets isOver to 0 and returns the old value. An old value of 0 means
                    // another job already holds the flag, so this pass is dropped rather than
                    // queued.
                    if (Interlocked.Exchange(ref isOver, 0) == 0)
                    {
                        return;
                    }
                    // Any exception ends the whole pass, including the remaining enterprises, and
                    // is logged. isOver is still released below because the catch does not
                    // rethrow.
                    try
                    {

                        if (isMsfx)//码上放心
                        {
                            // An enterprise lacking EntId or RefEntId is skipped with a log line,
                            // and the remaining enterprises are still processed.
                            foreach (Method method in serverList)
                            {
                                if (string.IsNullOrWhiteSpace(method.RefEntId) || string.IsNullOrWhiteSpace(method.EntId))
                                {
                                    WriteLogClass.Queue.Enqueue("当前企业编码为空！");
                                    continue;
                                }
                                // A fresh exporter and a fresh database access object are created
                                // for each enterprise.
                                EmcExportMethod emcExportMethod = new EmcExportMethod();
                                IDbAccess db = sqlHelper.GetDbAccess();

                                WriteLogClass.Queue.Enqueue("读取码上放心任务信息");
                                // Bills are read for one enterprise by passing its ErpEntId. The
                                // same ErpEntId tags every write-back below.
                                DataTable dataTable = db.ExecuteDataTable(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "读取单据"), new KeyValueModel("@erpentid", method.ErpEntId) });
                                WriteLogClass.Queue.Enqueue($"共读取到{dataTable.Rows.Count}条单据信息");
                                // Numbers only the upload attempts in the log; skipped bills do
                                // not advance it.
                                int i = 1;

                                foreach (DataRow item in dataTable.Rows)
                                {
                                    // isCancel is set by the stop button. This check ends the bill
                                    // loop, but the outer loop still moves to each remaining
                                    // enterprise and runs its bill read before breaking again.
                                    if (isCancel)
                                    {
                                        break;
                                    }
                                    // A bill missing either party ID is completed here by looking
                                    // up the partner unit by name. Both dwmch and dwbh must have
                                    // values before the lookup is tried.
                                    if (string.IsNullOrWhiteSpace(item["FromUserId"].ToString()) ||
                                    string.IsNullOrWhiteSpace(item["ToUserId"].ToString()))
                                    {
                                        WriteLogClass.Queue.Enqueue($"订单{item["BillCode"].ToString()}信息不全，正在请求单位编号");
                                        string i_refEntId = "";
                                        string i_entId = "";
                                        string i_msg = "";

                                        string name = item["dwmch"].ToString();
                                        string bh = item["dwbh"].ToString();
                                        // Without a unit name or a unit number, the bill is marked
                                        // failed in the database and skipped.
                                        if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(bh))
                                        {
                                            WriteLogClass.Queue.Enqueue($"订单{item["BillCode"].ToString()}未获取到单位名称信息");
                                            db.ExecuteNonQuery(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "上传失败回写"), new KeyValueModel("@djbh", item["BillCode"].ToString()), new KeyValueModel("@sbbs", "往来单位未添加的单据"), new KeyValueModel("@erpentid", method.ErpEntId) });
                                            continue;
                                        }

                                        // GetWlEntId resolves the name to the partner's entId and
                                        // refEntId. If it fails, the bill is marked failed with
                                        // the same reason text as above and skipped.
                                        if (!method.GetWlEntId(name, ref i_entId, ref i_refEntId, out i_msg))
                                        {
                                            WriteLogClass.Queue.Enqueue($"订单{item["BillCode"].ToString()}获取单位名称信息失败");
                                            db.ExecuteNonQuery(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "上传失败回写"), new KeyValueModel("@djbh", item["BillCode"].ToString()), new KeyValueModel("@sbbs", "往来单位未添加的单据"), new KeyValueModel("@erpentid", method.ErpEntId) });
                                            continue;
                                        }
                                        // The resolved IDs are also stored against the unit
                                        // number. UpdateMchk catches its own errors, so a failed
                                        // store does not stop this upload.
                                        UpdateMchk(bh, i_entId, i_refEntId, method.ErpEntId);

                                        // For bill types containing 出库 the partner becomes the
                                        // receiver; for all other types it becomes the sender. The
                                        // side is chosen only by bill type, not by which field was
                                        // blank.
                                        if (item["BillType"].ToString().Contains("出库"))
                                        {
                                            item["ToUserId"] = i_entId;
                                        }
                                        else
                                        {
                                            item["FromUserId"] = i_entId;
                                        }
                                    }

                                    // Codes are read by bill number plus djbs, so one bill number
                                    // with two djbs values is uploaded twice, once per djbs.
                                    DataTable dataRows = db.ExecuteDataTable(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "读取监管码"), new KeyValueModel("@djbh", item["BillCode"].ToString()), new KeyValueModel("@djbs", item["djbs"].ToString()), new KeyValueModel("@erpentid", method.ErpEntId) });
                                    // A bill with no codes is logged and skipped without any
                                    // write-back.
                                    if (dataRows == null || dataRows.Rows.Count == 0)
                                    {
                                        WriteLogClass.Queue.Enqueue(item["BillCode"].ToString() + "      " + item["djbs"].ToString() + "   无监管码");
                                        continue;
                                    }

                                    string type = item["BillType"].ToString();
                                    // Rows whose trimmed Code equals k are dropped. TryGet with ?.
                                    // leaves a missing column null, and a missing WrongCode counts
                                    // as false. WrongCode text other than true or false makes
                                    // bool.Parse throw, which ends the pass.
                                    List<EmcModel> maList = dataRows.Rows.Cast<DataRow>().Where(d => d.TryGet("Code")?.ToString().Trim() != "k").Select(d => new EmcModel()
                                    {
                                        ActDate = d.TryGet(nameof(EmcModel.ActDate))?.ToString(),
                                        Actor = d.TryGet(nameof(EmcModel.Actor))?.ToString(),
                                        Code = d.TryGet(nameof(EmcModel.Code))?.ToString(),
                                        CorpOrderID = d.TryGet(nameof(EmcModel.CorpOrderID))?.ToString(),
                                        FromCorpID = d.TryGet(nameof(EmcModel.FromCorpID))?.ToString(),
                                        OwnerCorpID = d.TryGet(nameof(EmcModel.OwnerCorpID))?.ToString(),
                                        ToCorpID = d.TryGet(nameof(EmcModel.ToCorpID))?.ToString(),
                                        WrongCode = bool.Parse(d.TryGet(nameof(EmcModel.WrongCode))?.ToString() ?? "false"),
                                        UpperCorpOrderID = d.TryGet(nameof(EmcModel.UpperCorpOrderID))?.ToString(),
                                        AssCorpID = d.TryGet(nameof(EmcModel.AssCorpID))?.ToString(),
                                        FromAddress = d.TryGet(nameof(EmcModel.FromAddress))?.ToString(),
                                        ToAddress = d.TryGet(nameof(EmcModel.ToAddress))?.ToString(),
                                        DisCorpID = d.TryGet(nameof(EmcModel.DisCorpID))?.ToString(),
                                        FromBillCode = d.TryGet(nameof(EmcModel.FromBillCode))?.ToString(),
                                        FromPerson = d.TryGet(nameof(EmcModel.FromPerson))?.ToString(),
                                        ToPerson = d.TryGet(nameof(EmcModel.ToPerson))?.ToString(),
                                        OrderCode = d.TryGet(nameof(EmcModel.OrderCode))?.ToString()
                                    }).ToList();
                                    // Bill types not in the exporter's direction table are logged
                                    // and skipped before any file is written, with no write-back.
                                    if (!emcExportMethod.DirectionDictionary().ContainsKey(type))
                                    {
                                        WriteLogClass.Queue.Enqueue(item["BillCode"].ToString() + "      " + type + "   未识别的BillType");
                                        continue;
                                    }

                                    // The table entry's Key becomes the file name prefix: key K
                                    // and bill B001 give K_B001.xml in the application folder.
                                    string wh = emcExportMethod.DirectionDictionary()[type].Key;

                                    string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wh + "_" + item["BillCode"].ToString() + ".xml");
                                    // The XML is saved to disk first because createFileZipContent
                                    // below reads it back from that path.
                                    emcExportMethod.SaveXml(filePath, type, maList);

                                    // DateTime.Parse and Convert.ToInt32 throw on a malformed
                                    // BillTime or PhysicType. Either failure ends the whole pass
                                    // in the outer catch.
                                    UploadModel uploadModel = new UploadModel()
                                    {
                                        BillCode = item["BillCode"].ToString(),
                                        BillTime = DateTime.Parse(item["BillTime"].ToString()),
                                        BillType = item["BillType"].ToString(),
                                        OperIcName = item["OperIcName"].ToString(),
                                        PhysicType = Convert.ToInt32(item["PhysicType"]),
                                        ToUserId = item["ToUserId"].ToString(),
                                        FromUserId = item["FromUserId"].ToString(),
                                        SuperviserCode = item["SuperviserCode"].ToString(),
                                        SuperviserName = item["SuperviserName"].ToString(),
                                        CancelReasonCode = item["CancelReasonCode"].ToString(),
                                        CancelReasonDes = item["CancelReasonDes"].ToString(),
                                        ExecuterCode = item["ExecuterCode"].ToString(),
                                        ExecuterName = item["ExecuterName"].ToString(),
                                        ReturnReasonCode = item["ReturnReasonCode"].ToString(),
                                        ReturnReasonDes = item["ReturnReasonDes"].ToString(),
                                        WarehouseId = item["WarehouseId"].ToString(),
                                        FileContent = method.createFileZipContent(filePath),
                                        UploadFileName = Path.GetFileName(filePath),
                                        ass_ent_id = item["ass_ent_id"].ToString(),
                                        ass_ref_ent_id = item["ass_ref_ent_id"].ToString(),
                                        dis_ent_id = item["dis_ent_id"].ToString(),
                                        dis_ref_ent_id = item["dis_ref_ent_id"].ToString(),
                                        drug_list_json = item["drug_list_json"].ToString(),
                                        xt_check_code_desc = item["xt_check_code_desc"].ToString(),
                                        from_address = item["from_address"].ToString(),
                                        from_bill_code = item["from_bill_code"].ToString(),
                                        from_person = item["from_person"].ToString(),
                                        order_code = item["order_code"].ToString(),
                                        to_address = item["to_address"].ToString(),
                                        to_person = item["to_person"].ToString(),
                                        xt_check_code = item["xt_check_code"].ToString(),
                                        xt_is_check = item["xt_is_check"].ToString()
                                    };
                                    // qu_receivable is optional: empty or non-numeric text leaves
                                    // the model's value at its default.
                                    string qu_receivable = item["qu_receivable"].ToString();
                                    if (!string.IsNullOrEmpty(qu_receivable))
                                    {
                                        if (long.TryParse(qu_receivable, out long receivable))
                                        {
                                            uploadModel.qu_receivable = receivable;
                                        }
                                    }
                                    // On success, 上传回写 is written back for this bill and djbs, and
                                    // the attempt is logged with its running number.
                                    if (method.UploadRuk(uploadModel, out string msg))
                                    {
                                        db.ExecuteNonQuery(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "上传回写"), new KeyValueModel("@djbh", item["BillCode"].ToString()), new KeyValueModel("@djbs", item["djbs"].ToString()), new KeyValueModel("@erpentid", method.ErpEntId) });
                                        WriteLogClass.Queue.Enqueue($"{i++}  单据{item["BillCode"].ToString()}-类型{item["djbs"].ToString()}上传成功");
                                    }
                                    else
                                    {
                                        WriteLogClass.Queue.Enqueue($"{i++}  单据{item["BillCode"].ToString()}-类型{item["djbs"].ToString()}上传失败{msg}");
                                        // When the message reports inactive codes, the regex takes
                                        // the first run of 20-digit numbers joined by commas. Two
                                        // such codes separated by a comma give two entries.
                                        // Duplicates are removed, then each code is written back
                                        // on its own.
                                        if (msg.Contains("存在未激活"))
                                        {
                                            string pattern = @"(\d{20},?)+";
                                            Regex regex = new Regex(pattern);
                                            Match match = regex.Match(msg);
                                            string jgms = match.Value;
                                            foreach (var str in jgms.Split(',').Distinct().ToList())
                                            {
                                                db.ExecuteNonQuery(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "未激活回写"), new KeyValueModel("@djbh", item["BillCode"].ToString()), new KeyValueModel("@jgm", str), new KeyValueModel("@erpentid", method.ErpEntId) });

                                            }
                                        }
                                        // Every failure ends with this general write-back carrying
                                        // the platform message, after any per-code write-backs.
                                        db.ExecuteNonQuery(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "上传失败回写"), new KeyValueModel("@djbh", item["BillCode"].ToString()), new KeyValueModel("@sbbs", msg), new KeyValueModel("@erpentid", method.ErpEntId) });
                                    }
                                }
                            }

                        }

                        // This branch runs after the per-enterprise loop and does not depend on
                        // it. It uses no serverList entry and relies on the static HaMethod
                        // settings loaded by GetSetting.
                        if (isHyjt)//哈药集团
                        {
                            HaMethod haMethod = new HaMethod();
                            IDbAccess db = sqlHelper.GetDbAccess();

                            WriteLogClass.Queue.Enqueue("读取哈药集团任务信息");
                            // Inbound bills are handled first; outbound bills come from a second
                            // query, each with its own counter.
                            DataTable dataTable = db.ExecuteDataTable(procHyjt, new KeyValueModel[] { new KeyValueModel("@type", "读取哈药入库") });
                            WriteLogClass.Queue.Enqueue($"共读取到{dataTable.Rows.Count}条入库单据信息");
                            int i = 1;
                            foreach (DataRow item in dataTable.Rows)
                            {
                                if (isCancel)
                                {
                                    break;
                                }
                                // The inbound header fields are copied from the bill row as text.
                                RuKu ruKu = new RuKu()
                                {
                                    CORP_CODE = item["CORP_CODE"].ToString(),
                                    CREATER = item["CREATER"].ToString(),
                                    IN_DATE = item["IN_DATE"].ToString(),
                                    IN_NO = item["IN_NO"].ToString(),
                                    IN_TYPE = item["IN_TYPE"].ToString()
                                };
                                DataTable dataRows = db.ExecuteDataTable(procHyjt, new KeyValueModel[] { new KeyValueModel("@type", "读取哈药码"), new KeyValueModel("@djbh", item["IN_NO"].ToString()), new KeyValueModel("@djbs", item["djbs"].ToString()) });
                                // Each row's dzjgm value becomes one code. There is no skip for an
                                // empty list here, and Field<string> yields null for a database
                                // null.
                                ruKu.CURCODE = dataRows.Rows.Cast<DataRow>().Select(d => d.Field<string>("dzjgm")).ToList();
                                // Only success is written back. A failure is only logged, with no
                                // database write.
                                if (haMethod.UploadRuKu(ruKu, out string msg))
                                {
                                    db.ExecuteNonQuery(procHyjt, new KeyValueModel[] { new KeyValueModel("@type", "哈药上传回写"), new KeyValueModel("@djbh", item["IN_NO"].ToString()), new KeyValueModel("@djbs", item["djbs"].ToString()) });
                                    WriteLogClass.Queue.Enqueue($"{i++}  单据{item["IN_NO"].ToString()}-类型{item["djbs"].ToString()}上传成功");
                                }
                                else
                                {
                                    WriteLogClass.Queue.Enqueue($"{i++}  单据{item["IN_NO"].ToString()}-类型{item["djbs"].ToString()}上传失败{msg}");
                                }

                            }

                            // The outbound pass repeats the inbound steps on a second result set.
                            DataTable dataTable2 = db.ExecuteDataTable(procHyjt, new KeyValueModel[] { new KeyValueModel("@type", "读取哈药出库") });
                            WriteLogClass.Queue.Enqueue($"共读取到{dataTable2.Rows.Count}条出库单据信息");
                            int i2 = 1;
                            foreach (DataRow item in dataTable2.Rows)
                            {
                                if (isCancel)
                                {
                                    break;
                                }
                                ChuKu chuKu = new ChuKu()
                                {
                                    INVTYPE = item["INVTYPE"].ToString(),
                                    FROMNO = item["FROMNO"].ToString(),
                                    TONO = item["TONO"].ToString(),
                                    INVNO = item["INVNO"].ToString(),
                                };
                                // Outbound codes use the same code-read request, keyed by INVNO
                                // instead of IN_NO.
                                DataTable dataRows = db.ExecuteDataTable(procHyjt, new KeyValueModel[] { new KeyValueModel("@type", "读取哈药码"), new KeyValueModel("@djbh", item["INVNO"].ToString()), new KeyValueModel("@djbs", item["djbs"].ToString()) });
                                chuKu.CURCODE = dataRows.Rows.Cast<DataRow>().Select(d => d.Field<string>("dzjgm")).ToList();
                                if (haMethod.UploadChuKu(chuKu, out string msg))
                                {
                                    db.ExecuteNonQuery(procHyjt, new KeyValueModel[] { new KeyValueModel("@type", "哈药上传回写"), new KeyValueModel("@djbh", item["INVNO"].ToString()), new KeyValueModel("@djbs", item["djbs"].ToString()) });
                                    WriteLogClass.Queue.Enqueue($"{i2++}  单据{item["INVNO"].ToString()}-类型{item["djbs"].ToString()}上传成功");
                                }
                                else
                                {
                                    WriteLogClass.Queue.Enqueue($"{i2++}  单据{item["INVNO"].ToString()}-类型{item["djbs"].ToString()}上传失败{msg}");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteLogClass.Queue.Enqueue(ex.Message);
                    }
                    // Releases the job flag so the next due tick or a manual job can claim it.
                    Interlocked.Exchange(ref isOver, 1);
                }).BeginInvoke(null, null);
            }
            // The decrement happens on every tick, including the tick that started a pass.
            intervalH--;
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // Starts the registration check without waiting. Its completion is posted back
                // through BeginInvoke, which cannot run until this handler returns, so serverList
                // is filled before GetReg can start the timer.
                GetReg();
                currentCom = ini.ReadValue("Cur", "Company");
                int.TryParse(ini.ReadValue("Timer", "Hour"), out int hour);
                // Missing or non-numeric text parses to 0 and is treated as 1, so the default
                // interval is 60 ticks, one minute. A stored 30 gives 1800 ticks.
                updateTimeNum = (hour == 0 ? 1 : hour) * 60;
                int.TryParse(ini.ReadValue("Timer", "Minute"), out int minute);
                // Same rule as above: 0 or missing becomes 1, and the result is times 60.
                downTimeNum = (minute == 0 ? 1 : minute) * 60;
                // Settings and options are read before the enterprise list, so the list is read
                // from the chosen database type. A failure reading enterprises lands in the catch.
                GetSetting();
                // bool.Parse inside GetOption throws on switch text other than true or false. That
                // skips the enterprise read below and lands in the catch.
                GetOption();
                // Each row becomes one Method, read from columns named after its properties. A
                // missing column throws, which leaves serverList with the rows added so far.
                foreach (DataRow item in sqlHelper.GetDbAccess().ExecuteDataTable(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "读取企业配置") }).Rows)
                {
                    serverList.Add(new Method()
                    {
                        Secret = item[nameof(Method.Secret)].ToString(),
                        AppKey = item[nameof(Method.AppKey)].ToString(),
                        EntId = item[nameof(Method.EntId)].ToString(),
                        RefEntId = item[nameof(Method.RefEntId)].ToString(),
                        ErpEntId = item[nameof(Method.ErpEntId)].ToString()
                    });
                }
            }
            catch (Exception ex)
            {
                // Errors go to the log queue instead of a dialog, so the form still opens with
                // whatever was loaded.
                WriteLogClass.Queue.Enqueue(ex.Message);
            }

        }
        /// <summary>
        /// Disables the toolbar and shows a wait cursor while register.GetReg() runs on a
        /// thread-pool thread, then restores both on the UI thread. Only a positive result starts
        /// timer1 and swaps the start/stop buttons; a negative one leaves the timer as it was.
        /// </summary>
        private void GetReg()
        {
            toolStrip1.Enabled = false;
            Cursor = Cursors.WaitCursor;
            new Action(() =>
            {
                // Written on the worker and read in the completion callback after the worker has
                // finished.
                isRegisiter = register.GetReg();
            }).BeginInvoke(d =>
            {
                // The async callback runs on a pool thread, so the control updates are posted to
                // the UI thread.
                BeginInvoke(new MethodInvoker(() =>
                {
                    toolStrip1.Enabled = true;
                    Cursor = Cursors.Default;
                    if (!isRegisiter) return;

                    timer1.Start();
                    tsbStart.Enabled = false;
                    tsbStop.Enabled = true;
                }));
            }, null);
        }
        /// <summary>
        /// Reads the two enable switches and the database type from the ini file. It runs at load
        /// and again after the options dialog closes.
        /// </summary>
        private void GetOption()
        {
            string msfxTemp = ini.ReadValue("FangAn", "Msfx");
            string hyTemp = ini.ReadValue("FangAn", "Hyjt");
            // An empty value means disabled. Otherwise bool.Parse accepts only true or false, in
            // any letter case, and throws on anything else.
            isMsfx = string.IsNullOrWhiteSpace(msfxTemp) ? false : bool.Parse(msfxTemp);
            isHyjt = string.IsNullOrWhiteSpace(hyTemp) ? false : bool.Parse(hyTemp);
            // Only the exact text Oracle selects Oracle; any other value, including empty, selects
            // SQL Server. SqlExec.link is static, so it applies to every SqlExec.
            SqlExec.link = ini.ReadValue("SQLType", "SQL") == "Oracle" ? LinkType.Oracle : LinkType.SqlServer;
        }
        /// <summary>
        /// 设置配置信息
        /// </summary>
        public void GetSetting()
        {
            // These fields are static, so every Method and HaMethod instance uses these values,
            // including the instances created per pass.
            Method.Url = ini.ReadValue("setting", "url");

            HaMethod.UserName = ini.ReadValue("HaYao", "UserName");
            HaMethod.Password = ini.ReadValue("HaYao", "Password");
            HaMethod.PhoneSn = ini.ReadValue("HaYao", "PhoneSn");
            HaMethod.Url = ini.ReadValue("HaYao", "Url");
        }

        /// <summary>
        /// 更新往来单位编码
        /// </summary>
        /// <param name="dwbh"></param>
        /// <param name="entid"></param>
        /// <param name="refentid"></param>
        /// <param name="erpentid"></param>
        /// <returns></returns>
        public string UpdateMchk(string dwbh, string entid, string refentid, string erpentid)
        {
            // Returns this text on success or the exception message on failure, and never throws.
            // Callers can log or display the result directly.
            string result = "更新成功";
            try
            {
                // Stores the partner's entid and refentid against unit number dwbh under the given
                // enterprise.
                sqlHelper.GetDbAccess().ExecuteNonQuery(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "更新编码"), new KeyValueModel("@entid", entid), new KeyValueModel("@dwbh", dwbh), new KeyValueModel("@refentid", refentid), new KeyValueModel("@erpentid", erpentid) });
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorMsg("更新单位编码", ex);
                result = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 开启定时任务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbStart_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // Clearing isCancel lets new passes process bills again. intervalH is not reset, so
            // the countdown resumes where Stop left it and the next pass may not run at once.
            isCancel = false;
            timer1.Start();
            tsbStart.Enabled = false;
            tsbStop.Enabled = true;
        }

        /// <summary>
        /// 结束定时任务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbStop_Click(object sender, EventArgs e)
        {
            // isCancel makes a running upload pass stop at its next bill, and stopping the timer
            // prevents new passes. The partner-code jobs do not read this flag.
            isCancel = true;
            timer1.Stop();
            tsbStart.Enabled = true;
            tsbStop.Enabled = false;
        }

        /// <summary>
        /// 通知栏图标双击弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Restores a minimized window and puts it back in the taskbar, undoing FrmMain_Resize.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
                this.ShowInTaskbar = true;
            }
        }
        /// <summary>
        /// 窗口大小改变时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_Resize(object sender, EventArgs e)
        {
            // Minimizing removes the taskbar button, leaving the tray icon as the way to restore
            // the window.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.ShowInTaskbar = false;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 设置开机启动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmStartSetUp_Click(object sender, EventArgs e)
        {
            // Writes the executable path under the machine-wide Run key so Windows starts the
            // program at logon. Writing under HKLM usually needs administrator rights, and an
            // exception here propagates out of the handler.
            RegistryKey rk = Registry.LocalMachine;
            RegistryKey rk2 = rk.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            rk2.SetValue("脉家信息对接系统", Application.ExecutablePath);
            rk2.Close();
            rk.Close();
            MessageBox.Show("设置成功！");
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which ends the process through Environment.Exit.
            Close();
        }

        /// <summary>
        /// 修改当前企业 暂时不用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TsmUpdateCur_Click(object sender, EventArgs e)
        {
            // Asks for a company name and saves it to currentCom and to the Cur/Company key that
            // Load reads. InitializeComponent hides this menu item.
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            FrmWriteSomeThing frmWriteSomeThing = new FrmWriteSomeThing { Text = "当前企业名称" };
            if (frmWriteSomeThing.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            currentCom = frmWriteSomeThing.Value;
            ini.WriteValue("Cur", "Company", currentCom);
        }

        private void TsmGetCurEntId_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 获取指定单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TsmGetSomeoneEntId_Click(object sender, EventArgs e)
        {
            // Manual lookup for one unit: pick the enterprise, then one of its units, then confirm
            // the platform IDs in FrmSelectMsfx, and store them with UpdateMchk. It runs on the UI
            // thread and does not claim isOver.
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            try
            {

                IDbAccess db = sqlHelper.GetDbAccess();
                DataTable selfEntIdList = db.ExecuteDataTable(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "读取企业信息") });

                SelectForm frmSelectForm = new SelectForm(selfEntIdList);
                frmSelectForm.SetForm("选择企业");
                if (frmSelectForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // SelectForm.WMSID is static and holds the chosen row's WMSID. DataTable.Select
                // filters on it and [0] takes the first match; if nothing matches, [0] throws and
                // the catch handles it.
                string selfEntId = selfEntIdList.Select("WMSID = " + SelectForm.WMSID)[0].TryGet("ErpEntId")?.ToString();
                // Units are read for the chosen enterprise's ErpEntId. The same value is later
                // passed to UpdateMchk.
                DataTable dataTable = db.ExecuteDataTable(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "读取单位手动"), new KeyValueModel("@erpentid", selfEntId) });

                SelectForm frmSelectForm2 = new SelectForm(dataTable);
                frmSelectForm2.SetForm("选择单位");
                if (frmSelectForm2.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The same static WMSID now identifies the unit picked in the second dialog.
                DataRow dataRow = dataTable.Select("WMSID = " + SelectForm.WMSID)[0];
                string name = dataRow["dwmch"].ToString();
                FrmSelectMsfx form = new FrmSelectMsfx() { EntName = name };
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Shows UpdateMchk's text: either the success message or the database error.
                MessageBox.Show(UpdateMchk(dataRow["dwbh"].ToString(), form.EntId, form.RefEntId, selfEntId));
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorMsg("更新指定单位编码", ex, true);
            }
        }
        /// <summary>
        /// 获取往来单位企业ID
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TsmGetBusinessEntid_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            try
            {
                // CheckState refuses while timer1 runs, while another job holds isOver, or while
                // any enterprise lacks its own IDs.
                if (!CheckState())
                {
                    return;
                }
                // The check above only reads isOver, so the exchange inside this job is what
                // actually excludes the daily refresh or another job started in between.
                new Action(() =>
                {
                    if (Interlocked.Exchange(ref isOver, 0) == 0)
                    {
                        return;
                    }

                    try
                    {
                        WriteLogClass.Queue.Enqueue("正在获取信息！");
                        IDbAccess db = sqlHelper.GetDbAccess();

                        foreach (Method emcMethod in serverList)
                        {
                            // Reads all units for this enterprise. Each unit gets a name lookup
                            // and, if that succeeds, an UpdateMchk store.
                            DataTable dataTable = db.ExecuteDataTable(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "读取单位"), new KeyValueModel("@erpentid", emcMethod.ErpEntId) });
                            WriteLogClass.Queue.Enqueue($"已获取{dataTable.Rows.Count}条任务！");
                            int i = 1;
                            int tRun = 0, fRun = 0;
                            foreach (DataRow item in dataTable.Rows)
                            {
                                // A per-unit try keeps one bad row from ending the run. Failures
                                // count in fRun and skip the pause below.
                                try
                                {
                                    string i_refEntId = "";
                                    string i_entId = "";
                                    string i_msg = "";
                                    string name = item["dwmch"].ToString();
                                    if (!emcMethod.GetWlEntId(name, ref i_entId, ref i_refEntId, out i_msg))
                                    {
                                        fRun++;
                                        WriteLogClass.Queue.Enqueue($"第{i++}次   {name}请求出错：{i_msg}！");
                                        continue;
                                    }
                                    string tipMsg = UpdateMchk(item["dwbh"].ToString(), i_entId, i_refEntId, emcMethod.ErpEntId);
                                    WriteLogClass.Queue.Enqueue($"第{i++}次   {name}：{tipMsg}！");
                                    tRun++;
                                }
                                catch (Exception a)
                                {
                                    fRun++;
                                    WriteLogClass.Queue.Enqueue($"第{i++}次  系统出错请求出错：{a.Message}！");
                                    continue;
                                }
                                // A half-second pause after each successful unit spaces out
                                // platform requests: 40 successful units take at least 20 seconds.
                                Thread.Sleep(500);
                            }
                            // Success and failure totals are logged once per enterprise.
                            WriteLogClass.Queue.Enqueue($"执行完毕，共成功{tRun}次，失败{fRun}次！");
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteLogClass.Queue.Enqueue(ex.Message);
                    }
                    // Releases the job flag whether the loop finished or threw.
                    Interlocked.Exchange(ref isOver, 1);

                }).BeginInvoke(null, null);


            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorMsg("更新指定单位编码", ex, true);
            }

        }

        /// <summary>
        /// 检查任务状态
        /// </summary>
        /// <returns></returns>
        private bool CheckState(bool isHy = true)
        {
            // A disabled start button means timer1 is running, since GetReg and tsbStart_Click
            // disable it when starting the timer.
            if (!tsbStart.Enabled)
            {
                MessageBox.Show("请先停止自动任务");
                return false;
            }
            // A plain read of isOver: 0 means a background job holds the flag.
            if (isOver == 0)
            {
                MessageBox.Show("请等待当前任务完成");
                return false;
            }

            // With isHy true, the default, every enterprise must have EntId and RefEntId. An empty
            // serverList passes.
            if (isHy)
            {
                foreach (Method method in serverList)
                {
                    if (string.IsNullOrWhiteSpace(method.RefEntId) || string.IsNullOrWhiteSpace(method.EntId))
                    {
                        MessageBox.Show("当前企业编码为空！");
                        return false;
                    }
                }
            }
            return true;
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Environment.Exit ends the process at once, including any thread-pool job in the
            // middle of an upload. Messages still waiting in the log queue are never written.
            Environment.Exit(0);
        }

        private void TiLog_Tick(object sender, EventArgs e)
        {
            // Runs every 500 ms and moves at most one queued message per tick, so at most two
            // lines per second reach the list box and file. A burst of 100 messages takes 50
            // seconds to drain.
            string temp = AppDomain.CurrentDomain.BaseDirectory;
            string tempPath = temp + "\\Log";
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            // One file per day, named by the date followed by log.txt, in the Log folder under the
            // application folder.
            temp = tempPath + "\\" + DateTime.Now.ToString("yyyyMMdd") + "log.txt";
            // An empty queue ends the tick. A dequeued blank message is dropped.
            if (!WriteLogClass.Queue.TryDequeue(out string message) || string.IsNullOrWhiteSpace(message))
            {
                return;
            }
            try
            {
                // This handler runs on the UI thread, so AddRunningInfo updates the list directly.
                AddRunningInfo(message);
                File.AppendAllText(temp, message + "\r\n");
            }
            catch (Exception a)
            {
                // If the file write fails, the error goes to the list box only. The message was
                // already dequeued and shown, so it never reaches the file.
                AddRunningInfo(a.Message);
            }
        }

        private void TsbUpdateTime_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // The entered number is minutes, despite the Hour key: it is saved as entered, and
            // times 60 it becomes the tick interval.
            FrmWriteSomeThing frmWriteSomeThing = new FrmWriteSomeThing { Text = "整点上传时间(m)" };
            if (frmWriteSomeThing.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string time = frmWriteSomeThing.Value;
            try
            {
                int i = int.Parse(time);
                ini.WriteValue("Timer", "Hour", i.ToString());
                // intervalH is not changed, so the new interval starts after the current countdown
                // reaches zero. Entering 0 makes every later tick try a pass; on the next load, 0
                // is read as 1.
                updateTimeNum = i * 60;
            }
            catch
            {
                // int.Parse throws on empty, non-numeric or out-of-range text, and nothing is
                // saved.
                MessageBox.Show("请输入整数");
            }

        }

        private void TsbDownLoadTime_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // Same input rule as the upload interval: whole minutes, stored in the Timer/Minute
            // key.
            FrmWriteSomeThing frmWriteSomeThing = new FrmWriteSomeThing { Text = "下载时间间隔(m)" };
            if (frmWriteSomeThing.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string time = frmWriteSomeThing.Value;
            try
            {
                int i = int.Parse(time);
                ini.WriteValue("Timer", "Minute", i.ToString());
                // Stored as ticks (minutes times 60); 0 would be read as 1 on the next load.
                downTimeNum = i * 60;
            }
            catch
            {
                MessageBox.Show("请输入整数");
            }
        }

        private void TiMchk_Tick(object sender, EventArgs e)
        {
            // tiMchk ticks every second, so this test passes on each tick during 07:50, about 60
            // times. The isOver exchange below turns away tries while a job runs, but a job that
            // finishes before 07:51 can be started again.
            if (DateTime.Now.Hour != 7 || DateTime.Now.Minute != 50)
            {
                return;
            }
            // Same per-unit refresh as TsmGetBusinessEntid_Click, but without its CheckState
            // checks. It can run while timer1 is enabled and shares isOver with the upload passes.
            new Action(() =>
            {
                if (Interlocked.Exchange(ref isOver, 0) == 0)
                {
                    return;
                }

                try
                {
                    WriteLogClass.Queue.Enqueue("正在获取信息！");
                    IDbAccess db = sqlHelper.GetDbAccess();
                    foreach (Method emcMethod in serverList)
                    {
                        DataTable dataTable = db.ExecuteDataTable(procMsfx, new KeyValueModel[] { new KeyValueModel("@type", "读取单位"), new KeyValueModel("@erpentid", emcMethod.ErpEntId) });
                        WriteLogClass.Queue.Enqueue($"已获取{dataTable.Rows.Count}条任务！");
                        int i = 1;
                        int tRun = 0, fRun = 0;
                        foreach (DataRow item in dataTable.Rows)
                        {
                            try
                            {
                                string i_refEntId = "";
                                string i_entId = "";
                                string i_msg = "";
                                string name = item["dwmch"].ToString();
                                if (!emcMethod.GetWlEntId(name, ref i_entId, ref i_refEntId, out i_msg))
                                {
                                    fRun++;
                                    WriteLogClass.Queue.Enqueue($"第{i++}次   {name}请求出错：{i_msg}！");
                                    continue;
                                }
                                string tipMsg = UpdateMchk(item["dwbh"].ToString(), i_entId, i_refEntId, emcMethod.ErpEntId);
                                WriteLogClass.Queue.Enqueue($"第{i++}次   {name}：{tipMsg}！");
                                tRun++;
                            }
                            catch (Exception a)
                            {
                                fRun++;
                                WriteLogClass.Queue.Enqueue($"第{i++}次  系统出错请求出错：{a.Message}！");
                                continue;
                            }
                            // Same half-second pause after each successful unit as in the manual
                            // refresh.
                            Thread.Sleep(500);
                        }
                        // Totals are logged per enterprise, as in the manual refresh.
                        WriteLogClass.Queue.Enqueue($"执行完毕，共成功{tRun}次，失败{fRun}次！");
                    }
                }
                catch (Exception ex)
                {
                    WriteLogClass.Queue.Enqueue(ex.Message);
                }
                Interlocked.Exchange(ref isOver, 1);

            }).BeginInvoke(null, null);
        }

        #region 测试
        private void 测试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        #endregion

        private void tsmGetHaSelf_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // Runs on the UI thread and blocks it until GetSelf returns. On success the company
            // and user fields go to the HaYao ini section; if the result is null, only msg is
            // logged.
            HaMethod method = new HaMethod();
            CompanySelf self = method.GetSelf(out string msg);
            if (self != null)
            {
                ini.WriteValue("HaYao", "corpCode", self.corpCode);
                ini.WriteValue("HaYao", "corpId", self.corpId.ToString());
                ini.WriteValue("HaYao", "corpName", self.corpName);
                ini.WriteValue("HaYao", "corpType", self.corpType);
                ini.WriteValue("HaYao", "userDisplayName", self.userDisplayName);
                ini.WriteValue("HaYao", "userId", self.userId);
                ini.WriteValue("HaYao", "HyuserName", self.userName);
                WriteLogClass.Queue.Enqueue("获取当前企业信息成功:" + self.corpId.ToString());
                return;
            }
            WriteLogClass.Queue.Enqueue("获取当前企业信息失败:" + msg);
        }

        private void tsmGetHaCompany_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // The group-platform sync never uses the traceability-platform IDs, so they are not
            // demanded here.
            if (!CheckState(false))
            {
                return;
            }
            // This sync does not claim isOver, so it can run alongside an upload pass or a refresh
            // job.
            new Action(() =>
            {
                try
                {
                    WriteLogClass.Queue.Enqueue("开始同步往来单位！");
                    HaMethod method = new HaMethod();
                    // A count of 0 or less ends the sync with msg logged.
                    int count = method.GetCompanyCount(out string msg);
                    if (count <= 0)
                    {
                        WriteLogClass.Queue.Enqueue("获取往来单位个数失败:" + msg);
                        return;
                    }
                    // Pages hold 100 units: 250 gives 2 full pages plus a remainder of 50, so 3
                    // pages, fetched as page numbers 1 to 3.
                    int remainder = count % 100;
                    int pageCount = count / 100;
                    if (remainder > 0)
                    {
                        pageCount++;
                    }
                    WriteLogClass.Queue.Enqueue($"计划同步{count}个往来单位，分{pageCount}次进行！");
                    for (int i = 1; i <= pageCount; i++)
                    {
                        // A null page stops the sync. Pages already merged stay merged.
                        var list = method.GetCompanies(i, out msg);
                        if (list == null)
                        {
                            WriteLogClass.Queue.Enqueue($"第{i}同步往来单位出错{msg}！");
                            return;
                        }
                        // Merge is called on the page with the key column name corpId.
                        list.Merge("corpId");
                        WriteLogClass.Queue.Enqueue($"第{i}同步往来单位成功！");
                    }

                }
                catch (Exception ex)
                {
                    WriteLogClass.Queue.Enqueue("同步往来单位发生异常:" + ex.Message + "！");
                    LogHelper.WriteErrorMsg("同步往来单位", ex);
                }
            }).BeginInvoke(null, null);
        }

        private void tsmStartOption_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            FrmOption frmOption = new FrmOption();
            frmOption.ShowDialog();
            // Options are reloaded whatever the dialog returns, so the saved switches and database
            // type apply to the next pass without a restart. serverList is not reloaded.
            GetOption();
        }

        private void tsmRegister_Click(object sender, EventArgs e)
        {
            // Registration setup needs no prior registration. After OK, GetReg runs again and
            // starts timer1 only if the check now succeeds.
            FrmSetIp frm = new FrmSetIp();
            if (frm.ShowDialog() != DialogResult.OK) return;
            GetReg();
        }

        private void tsbError_Click(object sender, EventArgs e)
        {
            // Opens the error-order view as a modal dialog, without the registration check.
            FrmDjbhState frmDjbhState = new FrmDjbhState();
            frmDjbhState.ShowDialog();
        }
    }
}
