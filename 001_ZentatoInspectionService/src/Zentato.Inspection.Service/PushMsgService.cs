/*
 * Sends alarm and inspection notifications and records them. PushAlarmMsgAsync drives the main
 * path: it looks up the device and optional spot, finds the configured recipients for that device
 * and message type, and emails each email recipient while collecting WeChat openIDs. It then saves
 * one TSYS_Message, plus its files and one TMTN_PushMsgResult per recipient row, pushes a single
 * WeChat template message, and, for MSG_TYPE_012, forwards the saved message over RabbitMQ.
 * PushRecordMsgAsync builds a TpushMsgModel for a spot and calls PushAlarmMsgAsync once per device
 * linked to that spot. For types 003/004/005 with no linked device, it falls back to notifying the
 * users tied to the record directly.
 */
using AutoMapper;
using LinqKit;
using log4net;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Http;
using Newtonsoft.Json;
using Zentato.Inspection.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Repository.SYS.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{



    public class PushMsgService : IPushMsgService
    {
        /// <summary>
        /// Supplies ApiUserId, which becomes the creator and, for GenerationType 2, the generation
        /// code of the saved messages.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ITsysUserRepository _tsysUserRepository;
        private readonly ITmtnPushMsgToRepository _tmtnPushMsgToRepository;
        private readonly ITmtnPushMsgResultRepository _tmtnPushMsgResultRepository;
        private readonly ITbdmCodeDetailRepository _tbdmCodeDetailRepository;
        private readonly ITdevDevStoreRepository _tdevDevStoreRepository;
        private readonly ITsysUserService _tsysUserService;
        private readonly ITsysMessageRepository _messageRepository;
        private readonly ITsysMessageFileRepository _tsysMessageFileRepository;
        private readonly ITdevDevSpotRepository _tdevDevSpotRepository;
        private readonly ITispSpotRepository _tispSpotRepository;
        /// <summary>
        /// Static logger shared by all instances; every step and failure below is reported at Info
        /// level, including errors.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(PushMsgService));
        /// <summary>
        /// Gates both email sending and WeChat openID collection. Only the exact string "true"
        /// enables them, so a configured "True" or "1" turns both channels off while records are
        /// still saved.
        /// </summary>
        private string IsSendEmail = "true";
        public PushMsgService(IClaimsAccessor claims, ITmtnPushMsgToRepository tmtnPushMsgToRepository, ITbdmCodeDetailRepository tbdmCodeDetailRepository,
            ITmtnPushMsgResultRepository tmtnPushMsgResultRepository, ITdevDevStoreRepository tdevDevStoreRepository, IMapper mapper, ITsysUserService tsysUserService,
            IHttpClientFactory httpClientFactory, ITsysUserRepository tsysUserRepository, IConfiguration configuration, ITsysMessageRepository messageRepository, ITsysMessageFileRepository tsysMessageFileRepository
            , ITdevDevSpotRepository tdevDevSpotRepository,ITispSpotRepository tispSpotRepository
            )
        {
            _mapper = mapper;
            _claims = claims;
            _httpClientFactory = httpClientFactory;
            _tsysUserRepository = tsysUserRepository;
            _tmtnPushMsgToRepository = tmtnPushMsgToRepository;
            _tbdmCodeDetailRepository = tbdmCodeDetailRepository;
            _tmtnPushMsgResultRepository = tmtnPushMsgResultRepository;
            _tdevDevStoreRepository = tdevDevStoreRepository;
            _tsysUserService = tsysUserService;
            _messageRepository = messageRepository;
            _tsysMessageFileRepository = tsysMessageFileRepository;
            _tdevDevSpotRepository = tdevDevSpotRepository;
            _tispSpotRepository=tispSpotRepository;

            // A missing or empty IsSendEmail setting leaves the flag at "true"; any other
            // non-empty value is taken as given.
            var IsSendEmailStr = configuration.GetSection("IsSendEmail")?.Value;
            IsSendEmail = !string.IsNullOrEmpty(IsSendEmailStr) ? IsSendEmailStr : "true";
        }

        /// <summary>
        ///  发送消息
        /// </summary>
        /// <param name="rabbitMQModel">RabbitMQ发送消息msgStr，MSG_TYPE_012</param>
        /// <param name="paramId">维保/点检 消息ID</param>
        /// <param name="status">维保单状态；报警=7；ITC衰减=5</param>
        /// <param name="title">消息标题（二楼大厅）--维保/点检消息标题</param>
        /// <param name="pushModel">消息模型</param>
        /// <param name="Subject">消息正文</param>
        /// <returns></returns>
        public async Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel, string Subject = null, RabbitMQModel rabbitMQModel = null, string paramId = null,string status=null,string title=null)
        {
            // Every exception in this method, including the WeChat rethrow below, ends in the
            // outer catch, which logs it and returns false.
            try
            {
                // Fills CreateOn when the caller gave none. Because of this, CreateOn is always
                // non-empty by the time it is parsed with Convert.ToDateTime for the message
                // record and the WeChat time field.
                if (String.IsNullOrEmpty(pushModel.CreateOn))
                {
                    pushModel.CreateOn = DateTime.Now.ToString();
                }
                string StoreCode = "";
                string QRCode = "";
                // The attachment list is kept aside before FileList is nulled, so the files can
                // still be saved as TSYS_MessageFile rows after the message itself is stored.
                var messageFiles = pushModel.FileList;
                pushModel.FileList = null; //发送消息模板里不需要FileList
                log.Info($"发送消息-Begin-接收数据【{JsonConvert.SerializeObject(pushModel)}】");
                // The status is taken from the message type and overwrites whatever msgStatus the
                // caller set, including the 0 that PushRecordMsgAsync assigns.
                var msgStatus = DataDictionaryHelper.GetMsgStatus(pushModel.C_MsgTypeCode);
                pushModel.msgStatus = msgStatus;
                // Default creator id for the result rows and the message. It is replaced by the
                // claims user id only when the caller supplied no UserName.
                string createBy = "6e864cbc-5252-11ec-8681-fa163e02b3e4";
                // 获取设备编号，名称
                var devStore = await _tdevDevStoreRepository.GetByIdAsync(pushModel.C_DevStoreCode);
                // Without a known device nothing is sent or stored, and the caller only sees
                // false.
                if (devStore == null) return await Task.FromResult(false);
                pushModel.DevName = devStore.C_Name;
                pushModel.DevNumber = devStore.C_NumberCode;
                // Default room code for the mini-program page; a matching spot below replaces it.
                StoreCode = devStore.C_StoreCode; //设备 机房编号

                // 消息接收人
                var predicate = PredicateBuilder.New<TMTN_PushMsgTo>(true);
                if (!string.IsNullOrEmpty(pushModel.C_DevStoreCode))
                    predicate = predicate.And(i => i.C_DevStoreCode.Equals(pushModel.C_DevStoreCode));
                if (!string.IsNullOrEmpty(pushModel.C_MsgTypeCode))
                    predicate = predicate.And(i => i.C_MsgTypeCode.Equals(pushModel.C_MsgTypeCode));
                var pushMsgTo = await _tmtnPushMsgToRepository.GetByConditionAsync(predicate);
                // Each row pairs one person with one push type, so the same person can appear once
                // for email and once for WeChat.
                IList<TMTN_PushMsgTo> pushMsgTolist = pushMsgTo.ToList();


                // All users are loaded once and matched in memory against each recipient row,
                // rather than queried per recipient.
                IList<TSYS_User> userList = _tsysUserRepository.GetUserList();


                // The whole code dictionary is loaded to resolve the display name of the message
                // type for the email and WeChat texts.
                var tBDMCodeDetail = await _tbdmCodeDetailRepository.GetAllAsync();
                IList<Model.Entities.TBDM_CodeDetail> tBDMCodeDetailList = tBDMCodeDetail.ToList(); //数据字典 全测

                if (!string.IsNullOrEmpty(pushModel.C_SpotCode)) //点检、巡检、维保
                {
                    // Guid.Parse throws on a non-GUID spot code; that exception reaches the outer
                    // catch and the method returns false.
                    var spotId = Guid.Parse(pushModel.C_SpotCode);
                    var spotCond = await _tispSpotRepository.GetByConditionAsync(s => s.C_Code == spotId);
                    TISP_Spot? tISP_Spot = spotCond.FirstOrDefault();
                   
                    if (tISP_Spot !=null)
                    {
                        StoreCode = tISP_Spot.C_StoreCode;
                        QRCode=tISP_Spot.C_QRCode;
                        // && binds tighter than ||, so this reads as (type 009 with status 5 or 7)
                        // or any of types 003/004/005. For example, type 009 with status "1" keeps
                        // the caller's title.
                        if (pushModel.C_MsgTypeCode== "MSG_TYPE_009" && (status== "5"|| status=="7") || (pushModel.C_MsgTypeCode == "MSG_TYPE_003" || pushModel.C_MsgTypeCode == "MSG_TYPE_004" || pushModel.C_MsgTypeCode == "MSG_TYPE_005"))
                        {
                            title = tISP_Spot.C_Name;
                        }
                       
                    }
                }



                // Distinct openIDs gathered across all WeChat recipient rows, so a single template
                // push reaches everyone at the end.
                var sendUserWechatIDList = new List<string>();   //微信用户OpenID
                var pushMsgResultList = new List<TMTN_PushMsgResult>();
                log.Info($"发送消息-pushMsgTolist【{JsonConvert.SerializeObject(pushMsgTolist)}】");
                foreach (TMTN_PushMsgTo pushMsgToItem in pushMsgTolist)
                {
                    // Recipients are matched by comparing the user id's string form with
                    // C_PushPersonCode. A row with no matching user gets neither a send nor a
                    // result record.
                    var user = userList.Where(x => x.C_UserID.ToString() == pushMsgToItem.C_PushPersonCode)?.FirstOrDefault();
                    if (user == null)
                    {
                        continue;
                    }
                    // The sender details are filled in from the claims user on the first recipient
                    // that needs them. Once UserName is set, later recipients skip this lookup and
                    // createBy stays as it was set here.
                    if (String.IsNullOrWhiteSpace(pushModel.UserName))
                    {
                        var creadUser = await _tsysUserService.GetByIdAsync(_claims.ApiUserId);
                        createBy = _claims.ApiUserId.ToString();
                        pushModel.UserName = creadUser?.C_Name;
                        pushModel.UserMobile = creadUser?.C_Mobile;
                    }
                    // Email channel. A result row is added for every email recipient, even when
                    // the user has no address or sending is switched off.
                    if (pushMsgToItem.C_PushTypeCode == "PUSH_TYPE_001") //邮件
                    {
                        if (!string.IsNullOrEmpty(user.C_Email))
                        {
                            if (!string.IsNullOrEmpty(user.C_Email))
                            {
                                switch (pushModel.C_MsgTypeCode)
                                {
                                    case "MSG_TYPE_001":
                                        break;
                                    case "MSG_TYPE_002":
                                        break;
                                    case "MSG_TYPE_003":
                                        break;
                                    case "MSG_TYPE_004":
                                        break;
                                    case "MSG_TYPE_005":
                                        break;
                                    case "MSG_TYPE_006":
                                        break;
                                    case "MSG_TYPE_007":
                                        break;
                                    case "MSG_TYPE_008":
                                        break;
                                    case "MSG_TYPE_009":
                                        break;
                                    case "MSG_TYPE_010":
                                        break;
                                    case "MSG_TYPE_011":
                                        break;
                                    case "MSG_TYPE_012":
                                        break;
                                    case "MSG_TYPE_013":
                                        break;
                                    case "MSG_TYPE_014":
                                        break;
                                    case "MSG_TYPE_015":
                                        break;
                                    case "MSG_TYPE_016":
                                        break;
                                }
                                // The body is an HTML fragment, and each field is HTML-encoded, so
                                // markup in device names or message text is shown as text rather
                                // than rendered.
                                string msg = "<p><td>设备编号:</td>" + WebUtility.HtmlEncode(pushModel.DevNumber) + "</p>" +
                                  "<p><td>设备名称:</td>" + WebUtility.HtmlEncode(pushModel.DevName) + "</p>" +
                                  "<p><td>消息内容:</td>" + WebUtility.HtmlEncode(pushModel.Msg) + "</p>" +
                                   "<p><td>设备地址:</td>" + WebUtility.HtmlEncode(pushModel.DevAddress) + "</p>" +
                                   "<p><td> 报警时间:</td> " + WebUtility.HtmlEncode(pushModel.CreateOn) + "</p>" +
                                   "<p><td> 上报人:</td> " + WebUtility.HtmlEncode(pushModel.UserName) + "</p>";

                                if (IsSendEmail == "true")
                                {
                                    // Passes the address, the dictionary name for the row's
                                    // message type, pushModel.Subject and the HTML body. A false
                                    // result is only logged, and the result row is still recorded
                                    // with status "1".
                                    var bols = EmailHelper.SendEmail(user.C_Email, tBDMCodeDetailList.Where(i => i.C_Code == pushMsgToItem.C_MsgTypeCode).Select(x => x.C_Name).FirstOrDefault(), pushModel.Subject, msg);
                                    if (!bols)
                                    {
                                        log.Info($"发送邮件失败【C_Email={user.C_Email}，C_MsgTypeCode={pushMsgToItem.C_MsgTypeCode} ，C_DevStoreCode={pushModel.C_DevStoreCode}】");
                                    }
                                }
                            }
                        }
                        // C_Content is a JSON snapshot of pushModel at this moment, so rows
                        // written before and after the sender lookup may differ in UserName.
                        pushMsgResultList.Add(new TMTN_PushMsgResult()
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_PushMsgToCode = pushMsgToItem.C_PushPersonCode, //消息接收人
                            C_Content = JsonConvert.SerializeObject(pushModel), //消息内容
                            C_PushTypeCode = pushMsgToItem.C_PushTypeCode, //推送方式
                            C_DevStoreCode = pushMsgToItem.C_DevStoreCode, //设备编码
                            C_MsgTypeCode = pushModel.C_MsgTypeCode, //消息类型
                            C_Subject = Subject,
                            C_CreateBy = new Guid(createBy),
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        });
                    }

                    // WeChat channel. Nothing is sent here; the openID is queued for the single
                    // push after the message is saved, and the result row is added either way.
                    if (pushMsgToItem.C_PushTypeCode == "PUSH_TYPE_002")  //微信小程序
                    {
                        log.Info($"发送消息-获取微信C_WxopenID【{user.C_WxopenID}】用户名字【{user.C_Name}】IsSendEmail【{IsSendEmail}】");
                        if (!string.IsNullOrEmpty(user.C_WxopenID) && IsSendEmail== "true")
                        {
                            if (!sendUserWechatIDList.Contains(user.C_WxopenID))
                                sendUserWechatIDList.Add(user.C_WxopenID);
                        }
                        pushMsgResultList.Add(new TMTN_PushMsgResult()
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_PushMsgToCode = pushMsgToItem.C_PushPersonCode, //消息接收人
                            C_Content = JsonConvert.SerializeObject(pushModel), //消息内容
                            C_PushTypeCode = pushMsgToItem.C_PushTypeCode, //推送方式
                            C_DevStoreCode = pushMsgToItem.C_DevStoreCode, //设备编码
                            C_MsgTypeCode = pushModel.C_MsgTypeCode, //消息类型
                            C_Subject = Subject,
                            C_CreateBy = new Guid(createBy),
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        });
                    }
                }
                log.Info($"发送消息-sendUserWechatIDList【{JsonConvert.SerializeObject(sendUserWechatIDList)}】pushMsgResultList=【{JsonConvert.SerializeObject(pushMsgResultList)}】");

                //0:手动;1:设备编号 生成Code;2:用户Code;3:定时工作生成 

                string GenerationCode = "";
                // Chooses what the message is linked to. Type 1 uses the device code, type 2 the
                // calling user, and type 3 a fixed id. Type 0 or any other value leaves the code
                // empty.
                switch (pushModel.GenerationType)
                {
                    case 1:
                        GenerationCode = pushModel.C_DevStoreCode;
                        break;
                    case 2:
                        GenerationCode = _claims.ApiUserId.ToString();
                        break;
                    case 3:
                        GenerationCode = "6e864cbc-5252-11ec-8681-fa163e02b3e4";
                        break;
                }
                // One message record per call, shared by every recipient. Its C_ID is later
                // written into each file and result row.
                var message = new TSYS_Message()
                {
                    C_ID = Guid.NewGuid().ToString(),
                    C_LicenseCode = "SYSTEM",
                    C_Content = JsonConvert.SerializeObject(pushModel),//消息内容
                    C_MsgTypeCode = pushModel.C_MsgTypeCode,
                    C_Subject = Subject,
                    D_MsgCreateOn = Convert.ToDateTime(pushModel.CreateOn),
                    C_GenerationCode = GenerationCode, //关联消息的代码
                    I_GenerationType = pushModel.GenerationType, //产生方式0:手动;1:设备编号 生成Code;2:用户Code;3:定时工作生成
                    I_MsgStatus = pushModel.msgStatus, //0:推送;1:处理中2:已处理3:不处理
                    C_DevStoreCode = pushModel.C_DevStoreCode, //报警设备
                    C_Remark = "",
                    C_CreateBy = createBy,
                    C_Creator = "Api",
                    D_CreateOn = DateTime.Now,
                    C_Status = "1"
                };
                // Stays null when the caller passed no files, which skips the file save below.
                List<TSYS_MessageFile>? FileList = null;
                if (messageFiles != null)
                {
                    FileList = new List<TSYS_MessageFile>();
                    foreach (var item in messageFiles)
                    {
                        TSYS_MessageFile mesFile = new TSYS_MessageFile()
                        {
                            C_ID = System.Guid.NewGuid().ToString(),
                            C_MessageCode = message.C_ID,
                            C_Url = item.Url,
                            C_Text = item.Text,
                            C_Type = item.Type,
                            C_CreateBy = createBy,
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        };
                        FileList.Add(mesFile);
                    }

                }

                // The message is saved first. Files, WeChat, result rows and RabbitMQ all depend
                // on this save succeeding, and all of them use message.C_ID.
                _messageRepository.Create(message);
                var messResult = await _messageRepository.SaveAsync();
                if (messResult)
                {
                    if (FileList != null && FileList.Count > 0)
                    {
                        var fileSaveResult = await _tsysMessageFileRepository.CreateRangeAsync(FileList);
                    }

                    (string miniProgramPagePath, string miniProgramAppId) getPage = DataDictionaryHelper.GetXCXPage(pushModel.C_MsgTypeCode, message.C_ID, paramId, pushModel.C_DevStoreCode, StoreCode, QRCode,status, title);
                    string miniProgramPagePath = getPage.miniProgramPagePath;
                    string miniProgramAppId = getPage.miniProgramAppId;
                    log.Info($"发送消息-获取小程序页面【C_MsgTypeCode={pushModel.C_MsgTypeCode}；MessId={message.C_ID}；miniProgramPagePath={miniProgramPagePath}；miniProgramAppId={miniProgramAppId}】");
                    // Reached only when at least one WeChat recipient had an openID and the
                    // IsSendEmail flag was "true".
                    if (sendUserWechatIDList.Any())
                    {
                        try
                        {
                            string typeName = tBDMCodeDetailList.Where(i => i.C_Code == pushModel.C_MsgTypeCode).Select(x => x.C_Name).FirstOrDefault();
                            
                            string msg = pushModel.Msg;
                            if (string.IsNullOrEmpty(msg))
                            {
                                msg = DataDictionaryHelper.GetValNameByCode(pushModel.C_MsgTypeCode);
                            }
                            // Keeps the phrase field short. For example, a 25-character text
                            // becomes its first 17 characters plus "...", for 20 in total.
                            if (msg.Length > 20)
                            {
                                msg = msg.Substring(0, 17) + "...";
                            }
                            // The fallback current time is always overwritten here, since CreateOn
                            // was filled at the start of the method.
                            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                            if (!string.IsNullOrEmpty(pushModel.CreateOn))
                                time = Convert.ToDateTime(pushModel.CreateOn).ToString("yyyy-MM-dd HH:mm");
                           
                            // Template fields in order: device name, device number, shortened
                            // message text and time, all read from the device row loaded earlier
                            // rather than from pushModel.
                            var data =
                   new
                   {
                       thing1 = new { value = devStore.C_Name },//设备名称
                   thing3 = new { value = devStore.C_NumberCode },//设备编号
                   phrase6 = new { value = msg },//消息类型
                   date2 = new { value = time }, //发送时间
               };



                            // One call covers all collected openIDs, using the page path and app
                            // id from GetXCXPage.
                            var row = new WeChatHelper(_httpClientFactory).PushGZHMessageToUser(sendUserWechatIDList, "WECHAT_TEMPLATE_ID", "", data, miniProgramAppId, miniProgramPagePath);
                               
                        }
                        catch (Exception ex)
                        {
                            log.Info($" 发送消息-WeChatHelper-发送异常【C_MsgTypeCode={pushModel.C_MsgTypeCode}】 异常信息：{ex.Message}");
                            // The rethrow reaches the outer catch. The message is already saved,
                            // but the result rows and the RabbitMQ send below are skipped, and the
                            // method returns false.
                            throw;
                        }
                    }


                    // Each result row is saved on its own, so a failing row is logged and skipped
                    // while the rest are still stored.
                    if (pushMsgResultList.Any())
                    {
                        foreach (var content in pushMsgResultList)
                        {
                            try
                            {
                                // Links the row to the message saved above; the id did not exist
                                // when the rows were built.
                                content.C_MessageCode = message.C_ID;
                                _tmtnPushMsgResultRepository.Create(content);
                                var bols = await _tmtnPushMsgResultRepository.SaveAsync();

                            }
                            catch (Exception ex)
                            {
                                log.Info($" 发送消息-pushMsgResultList-TMTN_PushMsgResult-保存异常【数据：{JsonConvert.SerializeObject(content)}】 异常信息：{ex.Message}");
                                Console.WriteLine(ex.Message);
                            }
                        }
                    }



                    //MSG_TYPE_012, 检验类报告，存储到消息表后 需要发送RabbitMQ消息给接受结果内网服务
                    if (pushModel.C_MsgTypeCode == "MSG_TYPE_012" && rabbitMQModel != null)
                    {
                        rabbitMQModel.msgStr = JsonConvert.SerializeObject(message);
                        var bol = await RabbitMQHelper.SnedRabbitMQ_ExchangeDirect(rabbitMQModel);
                        // A failed publish is only logged; the method still returns true.
                        if (!bol)
                        {
                            log.Info($" 发送消息-[MSG_TYPE_012]发送RabbitMQ消息失败【TMTN_PushMsgResult：{rabbitMQModel.msgStr}】");
                        }
                    }
                }
                else
                {
                    // When the message save fails, no files, WeChat push, result rows or RabbitMQ
                    // message follow. The method still logs END and returns true.
                    log.Info($"发送消息-TSYS_Message 数据添加失败【{JsonConvert.SerializeObject(message)}】");
                }
                log.Info("发送消息-END");
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                log.Info($"发送消息-Error【{ex.Message}】");
                return await Task.FromResult(false);
            }
        }

        #region 点检/维保的消息推送 

        /// <summary>
        /// 点检/维保的消息推送（点检向绑定的运维/客户，推送退验信息；维保向绑定的运维推送'故障待核实'信息）
        /// </summary>
        /// <param name="type">消息类型 MSG_TYPE_003/MSG_TYPE_004/MSG_TYPE_005</param>
        /// <param name="viewModel">点检/巡检数据模型--点检和巡检返回用同一数据模型TispRecordItemAlarmDetailViewModel</param>
        /// <param name="pushModel">消息模型</param>
        /// <param name="SpotCode">点位编号 TMTN_PushMsgToSpot关联表用点位编号去关联用户</param>
        /// <param name="paramId">维保/点检 消息ID</param>
        /// <param name="paramStatus">维保状态 targetpage参数值 </param>
        /// <param name="title">消息标题（二楼大厅）</param>
        /// <returns></returns>
        public async Task PushRecordMsgAsync(string type, TispRecordItemAlarmDetailViewModel viewModel, TpushMsgModel pushModel = null, string SpotCode = null,string paramId=null,string paramStatus=null,string title=null)
        {
            // Exceptions here are only logged, so the caller cannot tell whether any notification
            // went out.
            try
            {
                log.Info($"点检、维保发送消息BEGIN-【type={type}】【viewModel={JsonConvert.SerializeObject(viewModel)}】【pushModel={JsonConvert.SerializeObject(pushModel)}】【SpotCode={SpotCode}；paramId={paramId}；paramStatus={paramStatus}】");
                // 点位关联设备，TMTN_PushMsgToDevStore --- 根据点位关联的设备获取用户
                // 点位关联用户，TMTN_PushMsgToSpot --- 根据点位关联用户
                var IsRun = true;

                var statusStr = "未知";
                if (viewModel != null)
                {
                    // Maps the security status code to a label used in the message text. An
                    // unknown code, or a null viewModel, leaves "未知".
                    switch (viewModel.SecurityStatus)
                    {
                        case "0":
                            statusStr = "异常";
                            break;
                        case "1":
                            statusStr = "正常";
                            break;
                        case "2":
                            statusStr = "恢复";
                            break;
                        case "3":
                            statusStr = "确认异常";
                            break;
                        case "4":
                            statusStr = "取消异常";
                            break;
                        default:;
                            break;
                    }
                    // A caller-supplied paramId wins. Otherwise the record item id is used, or the
                    // record code for MSG_TYPE_005.
                    if (string.IsNullOrEmpty(paramId))
                    {
                        paramId=viewModel.C_ID.ToString();
                        if (type== "MSG_TYPE_005")
                            paramId = viewModel.C_RecordCode.ToString();
                    }
                    if (type== "MSG_TYPE_003" || type== "MSG_TYPE_004" || type== "MSG_TYPE_005")
                    {
                        title = viewModel.SpotName;
                    }
                }
                string Subject = DataDictionaryHelper.GetValNameByCode(type);
                // A default model is built only when the caller passed none. GenerationType 2
                // links the message to the calling user. For example, spot "A1" with status "0"
                // gives Msg "A1-异常" for types 003-005.
                if (pushModel == null)
                {
                    pushModel = new TpushMsgModel()
                    {
                        C_MsgTypeCode = type,
                        Msg = Subject,
                        Subject = Subject,
                        CreateOn = DateTime.Now.ToString(), 
                        GenerationType = 2,
                        msgStatus = 0
                    };
                    if (type == "MSG_TYPE_003" || type == "MSG_TYPE_004" || type == "MSG_TYPE_005")
                    {
                        pushModel.Msg = viewModel?.SpotName + "-" + statusStr;
                    }
                }
                // Setting C_SpotCode makes PushAlarmMsgAsync load the spot and use its room code,
                // QR code and, for some types, its name as the title.
                if (!String.IsNullOrEmpty(SpotCode))
                {
                    pushModel.C_SpotCode = SpotCode;

                    var DevSpotContent = await _tdevDevSpotRepository.GetByConditionAsync(t => t.C_SpotCode == SpotCode);
                    var DevSpotList = DevSpotContent.Select(d => d.C_DevStoreCode).ToList();

                    if (DevSpotList != null && DevSpotList.Count > 0)
                    {
                        // PushAlarmMsgAsync clears pushModel.FileList on each call, so the
                        // original list is restored before every device. That way each device's
                        // message keeps the attachments.
                        var recordFileList = pushModel.FileList;
                        foreach (var item in DevSpotList)
                        {
                            if (item != null)
                            {
                                pushModel.FileList = recordFileList;
                                // 获取设备编号，名称
                                var devStore = await _tdevDevStoreRepository.GetByIdAsync(item);
                                pushModel.C_DevStoreCode = item;
                                pushModel.DevNumber = devStore.C_NumberCode;
                                pushModel.DevName = devStore.C_Name;
                                // The same pushModel instance is reused and mutated for every
                                // device, so sender details filled in on the first call carry
                                // over. IsRun turns false even when the call returns false.
                                await PushAlarmMsgAsync(pushModel, pushModel.Subject,null,paramId,paramStatus,title);
                                IsRun = false;
                            }
                        }
                    }

                }
                //如果是二层大厅设备 没有绑定设备
                if (IsRun && (type == "MSG_TYPE_003" || type == "MSG_TYPE_004" || type == "MSG_TYPE_005"))
                {
                    var users = await _tsysUserRepository.GetByRecordItemCodeAsync(viewModel.C_ID.ToString());
                    if (users.Any())
                    {
                        // Users without an openID are left out. If none remain, the push below
                        // receives an empty list.
                        List<string> openIds = users.Where(u => u.C_WxopenID != null).Select(i => i.C_WxopenID!).ToList();
                        string msg = pushModel.Msg;
                        // Same shortening as in PushAlarmMsgAsync: a missing text falls back to
                        // the type's name, and anything over 20 characters is cut to 17 plus
                        // "...".
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = DataDictionaryHelper.GetValNameByCode(pushModel.C_MsgTypeCode);
                        }
                        if (msg.Length > 20)
                        {
                            msg = msg.Substring(0, 17) + "...";
                        }
                        var data =
                        new
                        {
                            thing6 = new { value = viewModel.SpotName },
                            thing4 = new { value = viewModel.SpotNumber },
                            thing9 = new { value = msg },
                            character_string11 = new { value = DateTime.Now.ToString("yyyy-MM-dd HH:mm") },
                        };
                        (string miniProgramPagePath, string miniProgramAppId) getPage =DataDictionaryHelper.GetXCXPage(type, "", paramId, "", viewModel.C_StoreCode, viewModel.C_QRCode, viewModel.SecurityStatus, title);
                        string miniProgramPagePath = getPage.miniProgramPagePath;
                        string miniProgramAppId = getPage.miniProgramAppId;
                        // Records the fallback notification with the calling user as both creator
                        // and generation code, no device, and status 0.
                        var message = new TSYS_Message()
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_LicenseCode = "SYSTEM",
                            C_Content = JsonConvert.SerializeObject(pushModel),//消息内容
                            C_MsgTypeCode = type,
                            C_Subject = Subject,
                            D_MsgCreateOn = Convert.ToDateTime(pushModel.CreateOn),
                            C_GenerationCode = _claims.ApiUserId.ToString(), //关联消息的代码
                            I_GenerationType = 2, //产生方式0:手动;1:设备编号 生成Code;2:用户Code;3:定时工作生成
                            I_MsgStatus = 0, //0:推送;1:处理中2:已处理3:不处理
                            C_DevStoreCode = "", //报警设备
                            C_Remark = "",
                            C_CreateBy = _claims.ApiUserId.ToString(),
                            C_Creator = $"点检",
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        };
                        _messageRepository.Create(message);
                        var messResult = await _messageRepository.SaveAsync();
                        // The WeChat push is sent whether or not the message save succeeded, and
                        // its result is not checked.
                        var row = new WeChatHelper(_httpClientFactory).PushGZHMessageToUser(openIds, "WECHAT_TEMPLATE_ID", "", data, miniProgramAppId, miniProgramPagePath);
                    }


                }


            }
            catch (Exception ex)
            {
                log.Info($"点检、维保发送消息-Error【{ex.Message}】");
            }
        }
        #endregion
    }
}
