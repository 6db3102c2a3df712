/*
 * Wraps each endpoint of a credit service in a method that sends one signed GET request through
 * RestClient and hands the reply to a caller's delegate. The endpoints cover prizes, coupons,
 * invites, missions, accounts, stored data and withdrawals. Every request method except
 * HealthCheck starts from GetCommonQueryBody, which supplies device, platform, package, version
 * and timestamp values. It then adds its own parameters and passes the dictionary to
 * GetRequestHelper_Get, which appends a sign computed by GetSign over all keys. A reply counts as
 * a success only when the status is 200 and the error text is empty; most methods then parse it
 * with LitJson into the endpoint's DataReceive type. Failures go to the Unity log; only the four
 * activity methods and HealthCheck report them through their delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang;
using Ixberex;
using LitJson;
using Proyecto26;
using UnityEngine;
using UnityEngine.Networking;

namespace Ixberex
{
    /// <summary>
    /// The class holds no fields. Each call builds its own dictionary and request, so separate
    /// calls share nothing but the static configuration and singletons they read.
    /// </summary>
    public class CreditHttpHandler
    {

        #region Activity

        /// <summary>
        /// Asks for one prize's status. The delegate receives the parsed reply on success, and null
        /// on a non-200 status, a non-empty error or a rejected promise, so callers must handle
        /// null. If the body maps to null, the delegate is not called at all.
        /// </summary>
        public void GetActivityStatus(string prize_id, Action<CreditHttpPortData.Get_Prize_Status.DataReceive> callback)
        {
            // The DataSend object is created only so its string fields can name the query
            // parameters; the object itself is never sent.
            var req = new CreditHttpPortData.Get_Prize_Status.DataSend();
            // A fresh dictionary per call matters because GetRequestHelper_Get adds the sign key
            // to it; reusing one dictionary would throw on the second sign Add.
            var queryBody = GetCommonQueryBody();

            // Dictionary.Add throws if the key already exists, so a parameter name that collides
            // with one of the common names would fail here, synchronously, before any request is
            // sent.
            queryBody.Add(req.prize_id, prize_id);

            // GetRequestHelper_Get computes the sign from the dictionary's content at this moment,
            // so every parameter has to be added before this call.
            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_PRIZE_STATUS, queryBody)).Then(
                response =>
                {
                    // Both checks are required: a 200 that still carries a non-empty Error string
                    // is treated as a failure and takes the else branch.
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        // JsonMapper maps reply fields onto the DataReceive type by name.
                        // Malformed JSON throws inside this handler, and that exception ends in
                        // the Catch below instead of the rejection branch, so the delegate gets no
                        // null in that case.
                        CreditHttpPortData.Get_Prize_Status.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Get_Prize_Status.DataReceive>(response.Text);

                        // A body that maps to null is dropped silently: it is neither passed on
                        // nor logged.
                        if (rsp != null)
                        {
                            //奖品状态
                            if (callback != null)
                            {
                                callback(rsp);
                                // Clearing the captured delegate after its use means any later
                                // path in this closure finds it null, so the caller is notified at
                                // most once.
                                callback = null;
                            }
                        }
                    }
                    else
                    {
                        //奖品状态
                        if (callback != null)
                        {
                            // A bad status still notifies the caller, with null, before the status
                            // and error are logged.
                            callback(null);
                            callback = null;
                        }

                        // Status and error are joined with " >>> ", so a 500 status logs as 500
                        // >>> followed by the error text.
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    //奖品状态
                    if (callback != null)
                    {
                        // A rejected promise, such as a network failure, also yields null to the
                        // caller before the message is logged.
                        callback(null);
                        callback = null;
                    }

                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                // This handler only logs. An exception thrown while parsing, or by the delegate
                // itself, therefore leaves the caller without any notification.
                Debug.LogError(e);
            });
        }
        /// <summary>
        /// Follows the same flow as GetActivityStatus for a prize set: success passes the parsed
        /// reply, and the status and rejection failures pass null.
        /// </summary>
        public void GetActivitysStatus(string prize_id, Action<CreditHttpPortData.Get_Prizes_Status.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Get_Prizes_Status.DataSend();
            var queryBody = GetCommonQueryBody();

            // The single string is sent unchanged under the plural parameter name, so any joining
            // of several ids must already have been done by the caller.
            queryBody.Add(req.prize_ids, prize_id);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_PRIZES_STATUS, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Get_Prizes_Status.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Get_Prizes_Status.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            //奖品状态
                            if (callback != null)
                            {
                                callback(rsp);
                                callback = null;
                            }
                        }
                    }
                    else
                    {
                        //奖品状态
                        if (callback != null)
                        {
                            callback(null);
                            callback = null;
                        }

                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    //奖品状态
                    if (callback != null)
                    {
                        callback(null);
                        callback = null;
                    }

                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e);
            });
        }

        /// <summary>
        /// Reports that a user collected a prize. Result and null handling match GetActivityStatus.
        /// </summary>
        public void ReportCollectPrize(string user_id, string prize_id, Action<CreditHttpPortData.Report_Collect_Prize.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Report_Collect_Prize.DataSend();
            var queryBody = GetCommonQueryBody();
            // user_id and prize_id join the common keys. The order of these Adds has no effect on
            // the sign, because GetSign sorts the keys.
            queryBody.Add(req.user_id, user_id);
            queryBody.Add(req.prize_id, prize_id);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.REPORT_COLLECT_PRIZE, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Report_Collect_Prize.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Report_Collect_Prize.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            //奖品状态
                            if (callback != null)
                            {
                                callback(rsp);
                                callback = null;
                            }
                        }
                    }
                    else
                    {
                        //奖品状态
                        if (callback != null)
                        {
                            callback(null);
                            callback = null;
                        }

                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    //奖品状态
                    if (callback != null)
                    {
                        callback(null);
                        callback = null;
                    }

                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e);
            });
        }

        /// <summary>
        /// Reports a prize claim with the same two parameters as ReportCollectPrize, but on its own
        /// path. As in the other activity methods, a failure yields null to the delegate.
        /// </summary>
        public void ReportClaimPrize(string user_id, string prize_id, Action<CreditHttpPortData.Report_Claim_Prize.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Report_Claim_Prize.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, user_id);
            queryBody.Add(req.prize_id, prize_id);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.REPORT_CLAIM_PRIZE, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Report_Claim_Prize.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Report_Claim_Prize.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            //奖品状态
                            if (callback != null)
                            {
                                callback(rsp);
                                callback = null;
                            }
                        }
                    }
                    else
                    {
                        //奖品状态
                        if (callback != null)
                        {
                            callback(null);
                            callback = null;
                        }

                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    //奖品状态
                    if (callback != null)
                    {
                        callback(null);
                        callback = null;
                    }

                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e);
            });
        }

        #endregion

        #region Coupon

        /// <summary>
        /// Fetches coupon activity info. Like most methods after the activity group, it calls the
        /// delegate only with a parsed success. On any failure the caller hears nothing and only a
        /// log line appears, so waiting state in the caller is not released by this method.
        /// </summary>
        public void GetCouponActInfo(string actId, Action<CreditHttpPortData.Get_Coupon_Act_Info.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Get_Coupon_Act_Info.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.activity_id, actId);
            // The activity id goes out under the activity_id name taken from the DataSend fields,
            // alongside the common keys and the sign.
            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_COUPON_ACT_INFO, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Get_Coupon_Act_Info.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Get_Coupon_Act_Info.DataReceive>(response.Text);

                        // A null mapping result is skipped without a log line, so an empty or null
                        // JSON body behaves like no reply at all.
                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        // Only the log records a bad status here; the delegate is not called with
                        // null as in the activity methods.
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                // The suffix names the endpoint, so log lines from the many near-identical
                // handlers can be told apart.
                Debug.LogError(e.Message + " Get_Coupon_Act_Info");
            });
        }
        /// <summary>
        /// Lists the tickets of one period of a coupon activity. Both ids are added unconditionally
        /// and sent as given.
        /// </summary>
        public void GetCouponActTickets(string actId, string periodId, Action<CreditHttpPortData.Get_Coupon_Act_Tickets.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Get_Coupon_Act_Tickets.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.activity_id, actId);
            queryBody.Add(req.period_id, periodId);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_COUPON_ACT_TICKETS, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Get_Coupon_Act_Tickets.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Get_Coupon_Act_Tickets.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " Get_Coupon_Act_Tickets");
            });
        }

        /// <summary>
        /// Requests one ticket for a user. All four ids are added unconditionally. A null id is
        /// still signed, because string interpolation turns null into an empty value, contributing
        /// name=&amp; to the signed string.
        /// </summary>
        public void RequestCouponTicket(string actId, string periodId, string userId, string ticketId, Action<CreditHttpPortData.Request_Coupon_Ticket.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Request_Coupon_Ticket.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.activity_id, actId);
            queryBody.Add(req.period_id, periodId);
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.ticket_id, ticketId);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.REQUEST_COUPON_TICKET, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Request_Coupon_Ticket.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Request_Coupon_Ticket.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " Request_Coupon_Ticket");
            });
        }

        /// <summary>
        /// showUsed is optional: null or empty leaves that parameter out entirely instead of
        /// sending an empty value.
        /// </summary>
        public void GetUserCouponTickets(string userId, Action<CreditHttpPortData.Get_User_Coupon_Tickets.DataReceive> callback, string showUsed = null)
        {
            var req = new CreditHttpPortData.Get_User_Coupon_Tickets.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            // Omitting the key, rather than sending it empty, also keeps it out of the signed
            // string.
            if (!string.IsNullOrEmpty(showUsed))
            {
                queryBody.Add(req.show_used, showUsed);
            }

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_USER_COUPON_TICKETS, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Get_User_Coupon_Tickets.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Get_User_Coupon_Tickets.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " Get_User_Coupon_Tickets");
            });
        }

        /// <summary>
        /// Requests a withdrawal for a coupon ticket record. The identity and remark fields, the
        /// mission id and the record id all travel as query parameters of a GET request.
        /// </summary>
        public void CouponTicketWithdraw(string userId, string missionId, string realName, string idCard, string payRemark, string tId, Action<CreditHttpPortData.Coupon_Ticket_Withdraw.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Coupon_Ticket_Withdraw.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.real_name, realName);
            queryBody.Add(req.id_card, idCard);
            queryBody.Add(req.pay_remark, payRemark);
            // missionId is the second argument but is added after the personal fields, and tId
            // goes under ticket_record_id. Neither order matters to the sign, because GetSign
            // sorts keys.
            queryBody.Add(req.mission_id, missionId);
            queryBody.Add(req.ticket_record_id, tId);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.COUPON_TICKET_WITHDRAW, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Coupon_Ticket_Withdraw.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Coupon_Ticket_Withdraw.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " Coupon_Ticket_Withdraw");
            });
        }

        #endregion

        #region common
        /// <summary>
        /// Maps the running platform to a one-letter code. Android gives "a", and the iPhone and
        /// macOS players give "i". Every other platform, the editors and other desktop players
        /// included, falls back to "a".
        /// </summary>
        string GetPlatform()
        { //	Checks if Unity is running the Android platform.

            if (Application.platform == RuntimePlatform.Android)
            {
                return "a";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                return "i";
            }

            return "a";
        }

        string GetPackageName()
        {
            // The application identifier from the player settings. It is also the package looked
            // up in GetVersionCode.
            return Application.identifier;
		}

        /// <summary>
        /// On any platform but Android the version code is the fixed string "0". On Android it is
        /// read from the installed package through JNI.
        /// </summary>
        string GetVersionCode()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return "0";
            }
            // The chain runs UnityPlayer.currentActivity, then getPackageManager(), then
            // getPackageInfo(identifier, 0), then the int field versionCode; flag 0 asks for no
            // extra package details. It runs on every request, because GetCommonQueryBody calls
            // this each time.
            var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            return up.GetStatic<AndroidJavaObject>("currentActivity")
                .Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo", Application.identifier, 0)
                .Get<int>("versionCode").ToString();
        }

        /// <summary>
        /// Builds the request signature. It starts from CreditHttpConfig.signKey, appends every
        /// pair in key order as key=value followed by '&amp;', then digests the result with
        /// EncryptUtil.Md532 and lowercases it. The receiving side has to rebuild exactly this
        /// string, so key order, separators and the raw, unescaped values all matter.
        /// </summary>
        string GetSign(Dictionary<string, string> args)
        {
            var keyRes = CreditHttpConfig.signKey;

            // OrderBy uses the default string comparer, which is culture-sensitive. For example,
            // entries {b=2, a=1} produce the sign key followed by a=1&b=2 after the trim below. A
            // null value interpolates as empty, giving key=.
            foreach (var pair in args.OrderBy(p => p.Key))
            {
                keyRes += $"{pair.Key}={pair.Value}&";
            }

            // TrimEnd removes the final separator. It also removes any '&' characters that end the
            // last value, since it strips every trailing '&'.
            keyRes = keyRes.TrimEnd(new char[] { '&' });

            // Lowercasing fixes the letter case of the digest string before it is sent as the sign
            // parameter.
            return EncryptUtil.Md532(keyRes).ToLower();
        }

        /// <summary>
        /// Starts every signed request with five shared parameters. The device id is whatever
        /// CreditServerMgr.S.uuId holds at call time, null included. The timestamp comes from
        /// CustomExtensions.GetTimeStampUni on each call, so two calls can differ in timestamp and
        /// therefore in sign.
        /// </summary>
        Dictionary<string, string> GetCommonQueryBody()
        {
            var ret = new Dictionary<string, string>();
            // Because these keys are added first, any endpoint parameter that reused one of these
            // names would throw on its own Add.
            ret.Add(CreditHttpPortData.Common_Params.device_id, CreditServerMgr.S.uuId);
            ret.Add(CreditHttpPortData.Common_Params.platform, GetPlatform());
            ret.Add(CreditHttpPortData.Common_Params.package_name, GetPackageName());
            ret.Add(CreditHttpPortData.Common_Params.version_code, GetVersionCode());
            ret.Add(CreditHttpPortData.Common_Params.timestamp, CustomExtensions.GetTimeStampUni());

            return ret;
        }

        /// <summary>
        /// Builds a POST with the Hash serialised to JSON as the body and a 10-second timeout.
        /// Unlike the GET helper, it adds no common parameters and no sign.
        /// </summary>
        RequestHelper GetRequestHelper_Post(string path, Hash args)
        {
            var loginHost = CreditHttpConfig.baseUrl + path ;

            var json = JsonMapper.ToJson(args);
            return new RequestHelper
            {
                Uri = loginHost,
                Method = UnityWebRequest.kHttpVerbPOST,
                Timeout = 10,
                ContentType = "application/json",
                BodyString = json
            };
        }
        /// <summary>
        /// Builds a signed GET. When queries is non-null, the sign over its current entries is
        /// added to that same dictionary, which is then sent as URL parameters. A null dictionary
        /// yields an unsigned request with no parameters, which is how HealthCheck calls it.
        /// </summary>
        RequestHelper GetRequestHelper_Get(string path, Dictionary<string, string> queries = null)
        {
            var loginHost = CreditHttpConfig.baseUrl + path;
            if (queries != null)
            {
                // The sign is computed before it is inserted, so it never covers itself. Passing
                // the same dictionary here twice would throw on the duplicate sign key.
                queries.Add(CreditHttpPortData.Common_Params.sign, GetSign(queries));
            }
            // Requests use a 5-second timeout and one retry after a 3-second pause, so a request
            // that times out twice can take roughly 5 + 3 + 5 = 13 seconds before the promise
            // rejects.
            return new RequestHelper
            {
                Uri = loginHost,
                Method = UnityWebRequest.kHttpVerbGET,
                Timeout = 5,
                Retries = 1,
                RetrySecondsDelay = 3,
                Params = queries,
                ContentType = "application/json"
            };
        }

        /// <summary>
        /// Calls the health endpoint without common parameters or a sign. On success the raw body
        /// text goes to callback, which is invoked without a null check and so must be supplied.
        /// callbackFail, when given, runs on a bad status, a rejected promise or an exception.
        /// </summary>
        public void HealthCheck(Action<string> callback, Action callbackFail = null)
        {
            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.HEALTH_CHECK, null)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        // An exception thrown by callback here travels to the Catch below, so
                        // callbackFail can run after callback has already been called.
                        callback(response.Text);
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                        if (callbackFail != null)
                        {
                            // A bad status logs first and then calls callbackFail, so the log line
                            // always precedes the failure notice.
                            callbackFail();
                        }
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                    if (callbackFail != null)
                    {
                        callbackFail();
                    }
                }
            ).Catch(e =>
            {
                // The Catch route also ends in callbackFail. Each of the three failure routes
                // therefore notifies the caller when a fail delegate is supplied.
                Debug.LogError(e.Message + " servertime");
                if (callbackFail != null)
                {
                    callbackFail();
                }
            });
        }
        #endregion

        #region Invite

        /// <summary>
        /// Binds an invite code to a user. Only a parsed success reaches the delegate.
        /// </summary>
        public void BindInviteCode(string userId, string code, Action<CreditHttpPortData.Bind_Invitation.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Bind_Invitation.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            // The code is sent as given; an empty code still adds the key and is signed as code=.
            queryBody.Add(req.code, code);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.BIND_INVITE, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Bind_Invitation.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Bind_Invitation.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " bindinvite");
            });

        }

        /// <summary>
        /// Reads a user's invite records. withDetail is always sent, while date, aId and pageSize
        /// are added only when they carry a value.
        /// </summary>
        public void GetInviteRecord(string userId, bool withDetail, Action<CreditHttpPortData.Get_Invitation_Record.DataReceive> callback, string date = "", int pageSize = 0, string aId = null)
        {
            var req = new CreditHttpPortData.Get_Invitation_Record.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            // The bool becomes "1" or "0" because every value has to be a string for the
            // dictionary and for the signed text.
            queryBody.Add(req.with_detail, withDetail ?"1":"0");
            // A null or empty date omits the parameter, so the default "" sends nothing for it.
            if (!string.IsNullOrEmpty(date))
            {
                queryBody.Add(req.day, date);
            }

            // aId follows the same rule: null, the default, leaves the activity parameter out.
            if (!string.IsNullOrEmpty(aId))
            {
                queryBody.Add(req.activity_id, aId);
            }

            // Only positive sizes are sent. The default 0, or any negative value, leaves the
            // parameter out, and a size of 20 is sent as "20".
            if (pageSize > 0)
            {
                queryBody.Add(req.page_size, pageSize.ToString());
            }

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_INVITE_RECORDS, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Get_Invitation_Record.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Get_Invitation_Record.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " getinvite");
            });

        }

        #endregion



        #region Mission

        /// <summary>
        /// Reads mission info for one user. Only a parsed success reaches the delegate.
        /// </summary>
        public void GetMissioninfo(string userId, Action<CreditHttpPortData.Get_Mission_Info.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Get_Mission_Info.DataSend();

            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_MISSION_INFO, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Get_Mission_Info.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Get_Mission_Info.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " getmissioninfo");
            });

        }

        /// <summary>
        /// Submits a finished mission. multi, cost and bonus go out as decimal strings, defaulting
        /// to "1", "0" and "0", together with the SDK channel. Failures never reach the delegate; a
        /// rejection that looks like a timeout raises an event instead.
        /// </summary>
        public void MissionSubmit(string userId, string missionId,
            Action<CreditHttpPortData.Mission_Submit.DataReceive> callback, int bonus = 0, int cost = 0, int multi = 1)
        {
            var req = new CreditHttpPortData.Mission_Submit.DataSend();

            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.mission_id, missionId);
            queryBody.Add(req.multiple, multi.ToString());
            queryBody.Add(req.cost, cost.ToString());
            queryBody.Add(req.bonus, bonus.ToString());
            // The channel comes from CustomExtensions.GetSDKChannel, the same source
            // WithdrawRequest and the social registration use.
            queryBody.Add(req.channel, CustomExtensions.GetSDKChannel());

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.MISSION_SUBMIT, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Mission_Submit.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Mission_Submit.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    // This is true for any reachability except NotReachable, so a carrier or
                    // local-network connection counts as connected even when the server cannot be
                    // reached.
                    var isNetConnect = Application.internetReachability ==
                                       NetworkReachability.NotReachable
                        ? false
                        : true;
                    
                    // The match is case-sensitive on the rejection text. Only messages containing
                    // "timeout" or "host" lead to the event, the analytics entry and the log; any
                    // other rejection is not logged here at all.
                    if (reject.Message.Contains("timeout") || reject.Message.Contains("host"))
                    {
                        // Listeners receive the mission id through OnCreditRequestTimeout, the
                        // only signal of this failure that leaves this method.
                        EventSystem.S.Send(CreditEventID.OnCreditRequestTimeout, missionId); 
                        // The analytics entry records the reachability snapshot as "true" or
                        // "false", together with the mission id.
                        TMonoSingleton<DataAnalysisMgr>.S.CustomEventDic("MissionsSubmitTimeOut", new Dictionary<string, string> {
                            { "netstate", isNetConnect ?"true":"false"},
                            { "missionID", missionId}
                        });
                        Log.e("missionID: " + missionId + reject.Message + " missionsubmit");
                    }
                   
                }).Catch(e =>
            {
                // Exceptions from parsing or from the delegate land here, and the log line carries
                // the mission id.
                Debug.LogError(e.Message + " missionsubmit " + missionId);
            });

        }
        
        /// <summary>
        /// Sends a mission id, a record id and a multiple, where multi defaults to 2. Only a parsed
        /// success reaches the delegate.
        /// </summary>
        public void MissionSubmitMultiple(string userId, string missionId, string recordId,
            Action<CreditHttpPortData.Mission_Submit_Multi.DataReceive> callback, int multi = 2)
        {
            var req = new CreditHttpPortData.Mission_Submit_Multi.DataSend();

            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.mission_id, missionId);
            queryBody.Add(req.multiple, multi.ToString());
            // recordId is added unconditionally, so a null id is signed as an empty value.
            queryBody.Add(req.record_id, recordId);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.MISSION_SUBMIT_MULTIPLY, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Mission_Submit_Multi.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Mission_Submit_Multi.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e + " missionmultiple");
            });
        }

        /// <summary>
        /// Pages through a user's mission records. Days, page size and page index are always sent,
        /// defaulting to 1, 30 and 1, while missionId is included only when non-empty.
        /// </summary>
        public void QueryMissionRecord(string userId, Action<CreditHttpPortData.Mission_Query.DataReceive> callback,
            string missionId = null, int days = 1, int size = 30, int index = 1)
        {
            var req = new CreditHttpPortData.Mission_Query.DataSend();

            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            // A null or empty missionId sends no mission parameter at all, rather than an empty
            // one.
            if (!string.IsNullOrEmpty(missionId))
            {
                queryBody.Add(req.mission_id, missionId);
            }

            queryBody.Add(req.days, days.ToString());
            queryBody.Add(req.page_size, size.ToString());
            queryBody.Add(req.page_index, index.ToString());

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.MISSION_QUERY, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Mission_Query.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Mission_Query.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " querymission");
            });
        }
        /// <summary>
        /// Sends user, mission and day count (default 1) on the count path. A successful reply's
        /// text is written to the error log; any other result is logged as in the other methods.
        /// </summary>
        public void QueryMissionFinishCount(string userId, string missionId, int days = 1, Action<CreditHttpPortData.Mission_Count.DataReceive> callback = null)
        {
            var req = new CreditHttpPortData.Mission_Count.DataSend();

            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.mission_id, missionId);
            queryBody.Add(req.days, days.ToString());

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.MISSION_COUNT, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        Debug.LogError(response.Text);
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e);
            });
        }
        #endregion

        #region login
        /// <summary>
        /// Stores a string value under a key for a user. The delegate is optional, defaults to
        /// null, and is skipped when absent.
        /// </summary>
        public void StoreUserData(string userId, string key, string val, Action<CreditHttpPortData.Store_Data.DataReceive> callback = null)
        {
            var req = new CreditHttpPortData.Store_Data.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.key, key);
            // val is signed raw, so a value ending in '&' would lose that character in the signed
            // string if its key sorts last.
            queryBody.Add(req.value, val);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.STORE_DATA, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Store_Data.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Store_Data.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " store");
            });
        }

        /// <summary>
        /// Reads back the value stored under key for a user. As elsewhere, only a parsed success
        /// reaches the optional delegate.
        /// </summary>
        public void RetrieveUserData(string userId, string key, Action<CreditHttpPortData.Retrieve_Data.DataReceive> callback = null)
        {
            var req = new CreditHttpPortData.Retrieve_Data.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.key, key);
            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.RETRIEVE_DATA, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Retrieve_Data.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Retrieve_Data.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " retrieve");
            });

        }

        /// <summary>
        /// Registers a guest account without any user id. The install time is taken at this call,
        /// and the starting coin and risk values are fixed at "0".
        /// </summary>
        public void RegisterGuest(Action<CreditHttpPortData.UserDataReceive> callback)
        {
            var req = new CreditHttpPortData.Guest_Register.DataSend();
            var queryBody = GetCommonQueryBody();
            // DateTime.Now.GetTimeStamp is evaluated per call, so two registrations made at
            // different times send different values and signs.
            queryBody.Add(req.installed_ts, DateTime.Now.GetTimeStamp());
            queryBody.Add(req.initial_coin, "0");
            queryBody.Add(req.is_risky, "0");


            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.REGISTER_GUEST, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.UserDataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.UserDataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " reguser");
            });

        }
        /// <summary>
        /// Registers through a social login. It adds channel, app id, bind type and bind code to
        /// the guest fields and uses its own path. The reply has the same UserDataReceive shape as
        /// plain registration.
        /// </summary>
        public void RegisterGuest(string appId, string code, string social, Action<CreditHttpPortData.UserDataReceive> callback)
        {
            var req = new CreditHttpPortData.Guest_Register_Social.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.installed_ts, DateTime.Now.GetTimeStamp());
            queryBody.Add(req.initial_coin, "0");
            queryBody.Add(req.is_risky, "0");
            queryBody.Add(req.channel, CustomExtensions.GetSDKChannel());
            queryBody.Add(req.app_id, appId);
            queryBody.Add(req.bind_type, social);
            queryBody.Add(req.bind_code, code);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.REGISTER_GUEST_SNS, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.UserDataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.UserDataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " regwuser");
            });

        }

        /// <summary>
        /// Fetches the account for userId, parsed into the same UserDataReceive used by
        /// registration and binding.
        /// </summary>
        public void GetUserInfo(string userId, Action<CreditHttpPortData.UserDataReceive> callback)
        {
            var req = new CreditHttpPortData.Get_User_Info.DataSend();

            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_USER_INFO, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.UserDataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.UserDataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e);
            });
        }

        /// <summary>
        /// Binds a social login to an existing user. The argument order appId, userId, code, social
        /// differs from the order of the Adds below, which does not affect the sign.
        /// </summary>
        public void BindSocial(string appId, string userId, string code, string social, Action<CreditHttpPortData.UserDataReceive> callback)
        {
            var req = new CreditHttpPortData.Bind_Social.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.app_id, appId);
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.bind_type, social);
            queryBody.Add(req.bind_code, code);


            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.BIND_SNS, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.UserDataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.UserDataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " bindw");
            });

        }
        /// <summary>
        /// Sends the same four parameters as BindSocial, named through the Bind_Social fields, to
        /// the check path. A successful reply's text is written to the error log.
        /// </summary>
        public void BindSocialCheck_Wechat(string appId, string userId, string code, string social, Action<CreditHttpPortData.Bind_Social_Check.DataReceive> callback = null)
        {
            var req = new CreditHttpPortData.Bind_Social.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.app_id, appId);
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.bind_type, social);
            queryBody.Add(req.bind_code, code);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.BIND_SNS_CHECK, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        Debug.LogError(response.Text);
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e);
            });
        }

        /// <summary>
        /// Requests a ranking of count users. ensure_sns defaults to 0 and condition to "coin", and
        /// no user id is sent, only these three with the common parameters.
        /// </summary>
        public void RequstUserRanking(int count, Action<CreditHttpPortData.User_Ranking.DataReceive> callback, int ensure_sns = 0, string condition = "coin")
        {
            var req = new CreditHttpPortData.User_Ranking.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.count, count.ToString());
            queryBody.Add(req.ensure_sns, ensure_sns.ToString());
            queryBody.Add(req.condition, condition);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.USER_RANKING, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.User_Ranking.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.User_Ranking.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e);
            });
        }
        #endregion

        #region Withdraw

        /// <summary>
        /// Reads withdrawal info for a user. Only a parsed success reaches the delegate.
        /// </summary>
        public void GetWithdrawInfo(string userId, Action<CreditHttpPortData.Get_Withdraw_Info.DataReceive> callback)
        {
            var req = new CreditHttpPortData.Get_Withdraw_Info.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.GET_WITHDRAW_INFO, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Get_Withdraw_Info.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Get_Withdraw_Info.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " getwiths");
            });

        }

        /// <summary>
        /// Requests a withdrawal. payRemark and comment are always sent, even when empty, so with
        /// the defaults the signed string holds both names with empty values, as name= between
        /// separators.
        /// </summary>
        public void WithdrawRequest(string userId, string missionId, string realName, string cardId,
            Action<CreditHttpPortData.Withdraw_Request.DataReceive> callback, string payRemark = "", string comment = "")
        {
            var req = new CreditHttpPortData.Withdraw_Request.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.mission_id, missionId);
            queryBody.Add(req.real_name, realName);
            queryBody.Add(req.id_card, cardId);
            queryBody.Add(req.pay_remark, payRemark);
            queryBody.Add(req.comment, comment);
            // The SDK channel is added last; its position has no bearing on the sign, which sorts
            // keys.
            queryBody.Add(req.channel, CustomExtensions.GetSDKChannel());

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.REQUEST_WITHDRAW, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Withdraw_Request.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Withdraw_Request.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " reqwith");
            });

        }

        /// <summary>
        /// Requests a gift exchange. contact and comment are optional and left out when null or
        /// empty, unlike WithdrawRequest, which always sends its remark and comment.
        /// </summary>
        public void RequestExchange(string userId, string giftId, string email, Action<CreditHttpPortData.Exchange_Request.DataReceive> callback,
            string contact = null, string comment = null)
        {
            var req = new CreditHttpPortData.Exchange_Request.DataSend();
            var queryBody = GetCommonQueryBody();
            queryBody.Add(req.user_id, userId);
            queryBody.Add(req.gift_id, giftId);
            // email is added unconditionally, so a null email is still signed, as an empty value.
            queryBody.Add(req.email, email);
            if (!string.IsNullOrEmpty(contact))
            {
                queryBody.Add(req.contact, contact);
            }

            if (!string.IsNullOrEmpty(comment))
            {
                queryBody.Add(req.comment, comment);
            }

            RestClient.Request(GetRequestHelper_Get(CreditHttpApiPath.REQUEST_EXCHANGE, queryBody)).Then(
                response =>
                {
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                    {
                        CreditHttpPortData.Exchange_Request.DataReceive rsp =
                            JsonMapper.ToObject<CreditHttpPortData.Exchange_Request.DataReceive>(response.Text);

                        if (rsp != null)
                        {
                            if (callback != null)
                            {
                                callback(rsp);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(response.StatusCode + " >>> " + response.Error);
                    }
                },
                reject =>
                {
                    Debug.LogError(reject.Message);
                }).Catch(e =>
            {
                Debug.LogError(e.Message + " exchange");
            });
        }

        #endregion
    }
}
