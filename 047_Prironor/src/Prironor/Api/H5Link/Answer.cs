/*
 * Turns incoming response messages into typed result objects and hands each one to a callback
 * registered under a string key. dealList checks the message error number, switches on the
 * function ID to one DealRsp method per ID, then disposes the message. Each non-empty DealRsp
 * method copies scalar fields and nested record groups into a new Rsp object, reads the key from
 * head item 7 and calls Dispatch. Dispatch looks the key up in pendingCallbacks, which AddAction
 * fills, invokes the entry and removes it when asked to. For IDs 3001 and 3003 to 3006, a key with
 * no entry falls back to a public respon delegate.
 */
namespace Prironor.Api.H5Link
{
    using Hundsun.H5.SDK;
    using Prironor.DataModel.Hq;
    using Prironor.Log;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Holds the key-to-callback table shared by AddAction and Dispatch, plus public handler
    /// fields. AddAction has to run before the matching response reaches dealList, because Dispatch
    /// only finds entries that are already present at that moment.
    /// </summary>
    public class Answer
    {
        /// <summary>
        /// Public handler lists named after response IDs. The constructor allocates respon1002,
        /// respon2001 and respon2004 as empty lists. Dispatch in this class goes through
        /// pendingCallbacks and the respon3001 to respon3006 delegates instead of these lists.
        /// </summary>
        public List<Action<object>> respon1002;
        public List<Action<object>> respon1003;
        public List<Action<Rsp2001>> respon2001;
        public List<Action<Rsp2004>> respon2004;
        /// <summary>
        /// Single-delegate fallbacks for IDs 3001 and 3003 to 3006. The matching DealRsp method
        /// calls one only when Dispatch finds no pending entry for the message key and the delegate
        /// is non-null, and it always passes true as the second argument. They are plain delegate
        /// fields, so += can combine several subscribers into one.
        /// </summary>
        public Action<Rsp3001, bool> respon3001;
        public Action<Rsp3003, bool> respon3003;
        public Action<Rsp3004, bool> respon3004;
        public Action<Rsp3005, bool> respon3005;
        public Action<Rsp3006, bool> respon3006;
        /// <summary>
        /// Pending callbacks keyed by the string taken from each response's head item 7. AddAction
        /// inserts, Dispatch reads and removes, and as a ConcurrentDictionary it accepts those
        /// calls from different threads. An entry stays until a dispatch with autoremove true finds
        /// it.
        /// </summary>
        private ConcurrentDictionary<string, RSP> pendingCallbacks;

        /// <summary>
        /// Entry point for one incoming message. A message with a non-zero ErrorNo is only logged.
        /// Otherwise the function ID picks a DealRsp method, and an ID with no case falls out of
        /// the switch doing nothing. The message is then disposed. Any exception from parsing, from
        /// a callback run during dispatch, or from the IDisposable cast is caught and logged, so
        /// none leaves this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void dealList(IHsCommMessage msg)
        {
            try
            {
                // A failed response is not parsed at all, so no Dispatch happens and any callback
                // waiting on its key stays registered. The message still reaches the Dispose after
                // the if/else.
                if (msg.ErrorNo != 0)
                {
                    // The log text joins msg.ErrorNo and msg.FunctionID, so a failed response can
                    // be traced to its function ID even though no callback runs for it.
                    NLogger.LogSysError("异常返回：" + msg.ErrorNo + ",功能号:" + msg.FunctionID, "");
                }
                else
                {
                    // Cases are written in hexadecimal but match the decimal numbers in the
                    // handler names. The IDs run 1001–1010, 2001–2008, 3001–3006, 4001–4005, 5001,
                    // 6001–6009, 7001 and 8001–8002. A new response type needs both a case here
                    // and a DealRsp method.
                    switch (msg.FunctionID)
                    {
                        // 0x3e9 is 3×256 + 14×16 + 9 = 1001, hence DealRsp1001. Each later case in
                        // this block adds one, up to 0x3f2 = 1010.
                        case 0x3e9:
                            this.DealRsp1001(msg);
                            break;

                        case 0x3ea:
                            this.DealRsp1002(msg);
                            break;

                        case 0x3eb:
                            this.DealRsp1003(msg);
                            break;

                        case 0x3ec:
                            this.DealRsp1004(msg);
                            break;

                        case 0x3ed:
                            this.DealRsp1005(msg);
                            break;

                        case 0x3ee:
                            this.DealRsp1006(msg);
                            break;

                        case 0x3ef:
                            this.DealRsp1007(msg);
                            break;

                        case 0x3f0:
                            this.DealRsp1008(msg);
                            break;

                        case 0x3f1:
                            this.DealRsp1009(msg);
                            break;

                        case 0x3f2:
                            this.DealRsp1010(msg);
                            break;

                        // 0x7d1 is 7×256 + 13×16 + 1 = 2001. Cases 0x7d1 to 0x7d8 map to handlers
                        // 2001 through 2008.
                        case 0x7d1:
                            this.DealRsp2001(msg);
                            break;

                        case 0x7d2:
                            this.DealRsp2002(msg);
                            break;

                        case 0x7d3:
                            this.DealRsp2003(msg);
                            break;

                        case 0x7d4:
                            this.DealRsp2004(msg);
                            break;

                        case 0x7d5:
                            this.DealRsp2005(msg);
                            break;

                        case 0x7d6:
                            this.DealRsp2006(msg);
                            break;

                        case 0x7d7:
                            this.DealRsp2007(msg);
                            break;

                        case 0x7d8:
                            this.DealRsp2008(msg);
                            break;

                        // 0xbb9 is 3001. Of the handlers reached from this block, 3001 and
                        // 3003–3006 fall back to a respon delegate when no pending entry matches;
                        // 3002 has no fallback.
                        case 0xbb9:
                            this.DealRsp3001(msg);
                            break;

                        case 0xbba:
                            this.DealRsp3002(msg);
                            break;

                        case 0xbbb:
                            this.DealRsp3003(msg);
                            break;

                        case 0xbbc:
                            this.DealRsp3004(msg);
                            break;

                        case 0xbbd:
                            this.DealRsp3005(msg);
                            break;

                        case 0xbbe:
                            this.DealRsp3006(msg);
                            break;

                        // 0xfa1 is 4001. The five 4000-series handlers share one layout: a
                        // per-product error_no plus a message-level sub_type.
                        case 0xfa1:
                            this.DealRsp4001(msg);
                            break;

                        case 0xfa2:
                            this.DealRsp4002(msg);
                            break;

                        case 0xfa3:
                            this.DealRsp4003(msg);
                            break;

                        case 0xfa4:
                            this.DealRsp4004(msg);
                            break;

                        case 0xfa5:
                            this.DealRsp4005(msg);
                            break;

                        // 0x1389 is 5001, the only ID in the 5000 range.
                        case 0x1389:
                            this.DealRsp5001(msg);
                            break;

                        // 0x1771 is 6001. Several of the 6000-series handlers dispatch twice when
                        // all_data_flag is 1.
                        case 0x1771:
                            this.DealRsp6001(msg);
                            break;

                        case 0x1772:
                            this.DealRsp6002(msg);
                            break;

                        case 0x1773:
                            this.DealRsp6003(msg);
                            break;

                        case 0x1774:
                            this.DealRsp6004(msg);
                            break;

                        case 0x1775:
                            this.DealRsp6005(msg);
                            break;

                        case 0x1776:
                            this.DealRsp6006(msg);
                            break;

                        case 0x1777:
                            this.DealRsp6007(msg);
                            break;

                        case 0x1778:
                            this.DealRsp6008(msg);
                            break;

                        case 0x1779:
                            this.DealRsp6009(msg);
                            break;

                        // 0x1b59 is 7001, routed to a handler with an empty body.
                        case 0x1b59:
                            this.DealRsp7001(msg);
                            break;

                        // 0x1f41 is 8001 and 0x1f42 is 8002.
                        case 0x1f41:
                            this.DealRsp8001(msg);
                            break;

                        case 0x1f42:
                            this.DealRsp8002(msg);
                            break;
                    }
                }
                ((IDisposable) msg).Dispose();
                // Reached only when nothing above threw, after the preceding cast to IDisposable
                // has disposed the message. The assignment clears this method's parameter only; a
                // caller holding the same message keeps its own reference.
                msg = null;
            }
            catch (Exception exception)
            {
                // Catches everything thrown while parsing, dispatching or disposing, so no
                // exception leaves dealList. If the throw came before the Dispose call, this
                // method does not dispose that message.
                NLogger.LogSysError(exception, "处理应答消息出现异常：");
            }
        }

        /// <summary>
        /// Registers the object that Dispatch will invoke for responses whose head item 7 equals
        /// key. If the key is already registered, TryAdd returns false and keeps the existing
        /// entry, so a second AddAction with the same key does not replace the first. The bool
        /// result is the only sign of that. Registration must happen before dealList handles the
        /// response.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddAction(string key, RSP gate) => 
            this.pendingCallbacks.TryAdd(key, gate);

        /// <summary>
        /// Builds an Rsp1001 from the scalars error_no, error_info and user_info, a finance_mic
        /// list from group 0x7571, and heartbeat_interval. It dispatches with autoremove true, so
        /// the pending entry is removed after one call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1001(IHsCommMessage msg)
        {
            // A new result object is created for each message, so a callback that keeps it is not
            // affected by later messages.
            Rsp1001 result = new Rsp1001();
            result.error_no = msg.GetItem(0x4e30).GetInt32(0);
            result.error_info = msg.GetItem(0x4e31).GetString(0);
            result.user_info = msg.GetItem(0x4e9b).GetString(0);
            // GetGroup may return null. In that case the loop is skipped and finance_mic_grp gets
            // nothing, and the method does not fail. Records are appended in index order, so entry
            // i of the list comes from record i. The other handlers handle every group the same
            // way.
            IGroup group = msg.GetGroup(0x7571);
            if (group != null)
            {
                // A RecordCount of 0 gives the same result as a missing group: no entries added.
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp1001_1 item = new Rsp1001_1();
                    IRecord record = group.GetRecord(i);
                    item.finance_mic = record.GetItem(0x4e32).GetString(0);
                    result.finance_mic_grp.Add(item);
                }
            }
            result.heartbeat_interval = msg.GetItem(0x6c).GetInt32(0);
            // The key is the string at index 0 of head item 7, and every non-empty DealRsp method
            // builds it the same way. It must equal the key passed earlier to AddAction for the
            // result to reach a callback. The return value of Dispatch is ignored here, so a 1001
            // response with no matching entry is dropped.
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), result, true);
        }

        /// <summary>
        /// Empty handler. A 1002 response is accepted and then disposed by dealList, but nothing is
        /// read or dispatched, so a callback registered under its key is neither invoked nor
        /// removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1002(IHsCommMessage msg)
        {
        }

        /// <summary>
        /// Same empty shape as DealRsp1002, for ID 1003. Any pending entry for the key stays in
        /// pendingCallbacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1003(IHsCommMessage msg)
        {
        }

        /// <summary>
        /// Copies four scalars: srv_name, srv_time as Int64, and the two online counts as Int32. It
        /// then reads a finance_grp list from group 0x4e54, each record giving market code, name,
        /// init_date, business_time and time, and dispatches once with removal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1004(IHsCommMessage msg)
        {
            Rsp1004 result = new Rsp1004();
            result.srv_name = msg.GetItem(0x4e27).GetString(0);
            result.srv_time = msg.GetItem(0x4e28).GetInt64(0);
            result.curr_online_count = msg.GetItem(0x4e29).GetInt32(0);
            result.max_online_count = msg.GetItem(0x4e2a).GetInt32(0);
            // Its init_date comes from field 0x4b, the same ID read for init_date in DealRsp2002
            // and DealRsp2003.
            IGroup group = msg.GetGroup(0x4e54);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp1004_1 item = new Rsp1004_1();
                    IRecord record = group.GetRecord(i);
                    item.finance_mic = record.GetItem(0x4e32).GetString(0);
                    item.finance_name = record.GetItem(0x4e33).GetString(0);
                    item.init_date = record.GetItem(0x4b).GetInt32(0);
                    item.business_time = record.GetItem(0x4e2e).GetInt32(0);
                    item.time = record.GetItem(0x4eb2).GetInt32(0);
                    result.finance_grp.Add(item);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), result, true);
        }

        /// <summary>
        /// Reads the same three fields as the scalar part of DealRsp1001 (error_info, error_no,
        /// user_info), with no groups, and dispatches. The error_no in the body is data for the
        /// callback and is separate from msg.ErrorNo, which dealList has already checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1005(IHsCommMessage msg)
        {
            Rsp1005 result = new Rsp1005();
            result.error_info = msg.GetItem(0x4e31).GetString(0);
            result.error_no = msg.GetItem(0x4e30).GetInt32(0);
            result.user_info = msg.GetItem(0x4e9b).GetString(0);
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), result, true);
        }

        /// <summary>
        /// Collects sub_packet strings from group 0x4e57 into batch_grp. An absent group still
        /// produces a result with no entries, and that result is dispatched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1006(IHsCommMessage msg)
        {
            Rsp1006 result = new Rsp1006();
            IGroup group = msg.GetGroup(0x4e57);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp1006_1 item = new Rsp1006_1();
                    IRecord record = group.GetRecord(i);
                    // Each record contributes one sub_packet string, taken from index 0 of field
                    // 0x4e58.
                    item.sub_packet = record.GetItem(0x4e58).GetString(0);
                    result.batch_grp.Add(item);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), result, true);
        }

        /// <summary>
        /// Reads exactly the same fields as DealRsp1005 but produces an Rsp1007, so a callback can
        /// tell the two responses apart by type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1007(IHsCommMessage msg)
        {
            Rsp1007 result = new Rsp1007();
            result.error_info = msg.GetItem(0x4e31).GetString(0);
            result.error_no = msg.GetItem(0x4e30).GetInt32(0);
            result.user_info = msg.GetItem(0x4e9b).GetString(0);
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), result, true);
        }

        /// <summary>
        /// No fields are read for 1008; dealList only disposes the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1008(IHsCommMessage msg)
        {
        }

        /// <summary>
        /// Empty like DealRsp1008, so a 1009 response triggers no callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1009(IHsCommMessage msg)
        {
        }

        /// <summary>
        /// Reads auth_string and a finance_mic list from group 0x7571, the same group ID and
        /// per-record field that DealRsp1001 uses, then dispatches with removal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp1010(IHsCommMessage msg)
        {
            Rsp1010 result = new Rsp1010();
            // auth_string comes from field 0x447, which no other handler in this class reads.
            result.auth_string = msg.GetItem(0x447).GetString(0);
            IGroup group = msg.GetGroup(0x7571);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp1010_1 item = new Rsp1010_1();
                    IRecord record = group.GetRecord(i);
                    item.finance_mic = record.GetItem(0x4e32).GetString(0);
                    result.finance_mic_grp.Add(item);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), result, true);
        }

        /// <summary>
        /// Flat response with no groups: error_no, file type, file name, crc, an Int64 file_offset,
        /// an Int32 file_length, and original_data as a string, all copied as read and dispatched
        /// once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp2001(IHsCommMessage msg)
        {
            Rsp2001 result = new Rsp2001();
            result.error_no = msg.GetItem(0x4e30).GetInt32(0);
            result.hq_file_type = msg.GetItem(0x4e2b).GetInt32(0);
            result.hq_file_name = msg.GetItem(0x3e81).GetString(0);
            result.crc = msg.GetItem(0x4e2f).GetInt32(0);
            result.file_offset = msg.GetItem(0x4e2c).GetInt64(0);
            result.file_length = msg.GetItem(0x4e2d).GetInt32(0);
            result.original_data = msg.GetItem(0x60).GetString(0);
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), result, true);
        }

        /// <summary>
        /// Three-level parse. Each record of group 0x7571 becomes an Rsp2002_1 market entry, each
        /// record of its nested group 0x4e36 becomes an Rsp2002_2 type entry, and each record of
        /// that entry's group 0x4e39 becomes an Rsp2002_3 trading section. For example, a market
        /// with 2 types of 3 sections each yields 6 sections spread over 2 type_grp entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp2002(IHsCommMessage msg)
        {
            Rsp2002 result = new Rsp2002();
            IGroup group = msg.GetGroup(0x7571);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    // Declared at market level but assigned a fresh object for each section
                    // record, so no section object is shared between lists.
                    Rsp2002_3 section;
                    Rsp2002_1 item = new Rsp2002_1();
                    IRecord record = group.GetRecord(i);
                    item.finance_mic = record.GetItem(0x4e32).GetString(0);
                    item.finance_name = record.GetItem(0x4e33).GetString(0);
                    item.market_date = record.GetItem(230).GetInt32(0);
                    item.init_date = record.GetItem(0x4b).GetInt32(0);
                    // The wire value is a double that the cast truncates toward zero, so 5.5
                    // becomes 5 and -3.5 becomes -3.
                    item.timezone = (int) record.GetItem(0x4e34).GetDouble(0);
                    item.timezone_code = record.GetItem(0x80).GetString(0);
                    item.dst = record.GetItem(0x4e35).GetInt8(0);
                    IGroup group2 = record.GetGroup(0x4e36);
                    if (group2 != null)
                    {
                        // Each nesting level uses its own counter (i, j, k) and its own group, so
                        // an inner loop never disturbs the outer position.
                        for (int j = 0; j < group2.RecordCount; j++)
                        {
                            IRecord record2 = group2.GetRecord(j);
                            Rsp2002_2 item2 = new Rsp2002_2();
                            item2.hq_type_code = record2.GetItem(0xa7).GetString(0);
                            item2.hq_type_name = record2.GetItem(0x4e37).GetString(0);
                            item2.type_unitname = record2.GetItem(0x4eba).GetString(0);
                            item2.px_scale = record2.GetItem(0x4e38).GetInt32(0);
                            // px_precision comes in as a double and is truncated, like timezone;
                            // px_scale beside it is read as Int32 directly.
                            item2.px_precision = (int) record2.GetItem(0x47).GetDouble(0);
                            item2.init_date = record2.GetItem(0x4b).GetInt32(0);
                            IGroup group4 = record2.GetGroup(0x4e39);
                            if (group4 != null)
                            {
                                for (int k = 0; k < group4.RecordCount; k++)
                                {
                                    IRecord record3 = group4.GetRecord(k);
                                    section = new Rsp2002_3();
                                    section.opentime = record3.GetItem(0x4e3a).GetInt32(0);
                                    section.closetime = record3.GetItem(0x4e3b).GetInt32(0);
                                    // open_min and close_min are truncated doubles, while opentime
                                    // and closetime above are read as Int32.
                                    section.open_min = (int) record3.GetItem(0x4a).GetDouble(0);
                                    section.close_min = (int) record3.GetItem(0x4c).GetDouble(0);
                                    item2.trade_section_grp.Add(section);
                                }
                            }
                            // A type entry is added after its sections are filled, and the market
                            // is added after its types, so every parent holds complete children
                            // when dispatched.
                            item.type_grp.Add(item2);
                        }
                    }
                    result.finance_mic_grp.Add(item);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), result, true);
        }

        /// <summary>
        /// Unlike DealRsp2002, the market fields here sit at message level, so one Rsp2003
        /// describes a single market. Its products come from group 0x4e3e, and each product may
        /// have a nested group 0x4e9a of chi_spelling strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp2003(IHsCommMessage msg)
        {
            Rsp2003_1 prod;
            Rsp2003_2 spelling;
            Rsp2003 item = new Rsp2003();
            item.finance_mic = msg.GetItem(0x4e32).GetString(0);
            item.mic_abbr = msg.GetItem(0x67).GetString(0);
            item.finance_name = msg.GetItem(0x4e33).GetString(0);
            item.market_date = msg.GetItem(230).GetInt32(0);
            item.init_date = msg.GetItem(0x4b).GetInt32(0);
            item.timezone = (int) msg.GetItem(0x4e34).GetDouble(0);
            item.timezone_code = msg.GetItem(0x80).GetString(0);
            item.dst = msg.GetItem(0x4e35).GetInt8(0);
            // 0x4e3e is the product group ID that most handlers from 2003 onward read.
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    prod = new Rsp2003_1();
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.prod_name = record.GetItem(0x37).GetString(0);
                    // The four price and marker fields are doubles narrowed to int by truncation.
                    // In the default unchecked context, a double outside the int range gives an
                    // unspecified value instead of an exception.
                    prod.preclose_px = (int) record.GetItem(0x8c).GetDouble(0);
                    prod.up_px = (int) record.GetItem(0x4e3c).GetDouble(0);
                    prod.down_px = (int) record.GetItem(0x4e3d).GetDouble(0);
                    prod.special_marker = (int) record.GetItem(0x4e84).GetDouble(0);
                    IGroup group3 = record.GetGroup(0x4e9a);
                    if (group3 != null)
                    {
                        for (int j = 0; j < group3.RecordCount; j++)
                        {
                            IRecord record2 = group3.GetRecord(j);
                            spelling = new Rsp2003_2();
                            spelling.chi_spelling = record2.GetItem(0x4e97).GetString(0);
                            prod.chi_spelling_grp.Add(spelling);
                        }
                    }
                    // A product is appended after its spelling list is filled. A product record
                    // without group 0x4e9a is still added, with no spellings.
                    item.prod_grp.Add(prod);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Products from group 0x4e3e, each with an underlying list from nested group 0x4e95
        /// holding type, code, name and type code. Dispatched once with removal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp2004(IHsCommMessage msg)
        {
            Rsp2004_1 prod;
            Rsp2004_2 underlying;
            Rsp2004 item = new Rsp2004();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    prod = new Rsp2004_1();
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    // A product without group 0x4e95 is still added, with an empty underlying_grp.
                    IGroup group3 = record.GetGroup(0x4e95);
                    if (group3 != null)
                    {
                        for (int j = 0; j < group3.RecordCount; j++)
                        {
                            IRecord record2 = group3.GetRecord(j);
                            underlying = new Rsp2004_2();
                            underlying.underlying_type = record2.GetItem(0x4e94).GetInt32(0);
                            underlying.underlying = record2.GetItem(0x4e85).GetString(0);
                            underlying.prod_name = record2.GetItem(0x37).GetString(0);
                            underlying.hq_type_code = record2.GetItem(0xa7).GetString(0);
                            prod.underlying_grp.Add(underlying);
                        }
                    }
                    item.prod_grp.Add(prod);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Products from group 0x4e3e, each with nested group 0x4e96 records carrying a date and
        /// four share and price values. Those four are read as doubles and truncated to int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp2005(IHsCommMessage msg)
        {
            Rsp2005_1 prod;
            Rsp2005_2 exer;
            Rsp2005 item = new Rsp2005();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    prod = new Rsp2005_1();
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    IGroup group3 = record.GetGroup(0x4e96);
                    if (group3 != null)
                    {
                        for (int j = 0; j < group3.RecordCount; j++)
                        {
                            IRecord record2 = group3.GetRecord(j);
                            exer = new Rsp2005_2();
                            exer.date = record2.GetItem(0x4e49).GetInt32(0);
                            exer.allotted_ps = (int) record2.GetItem(0x33).GetDouble(0);
                            exer.rationed_ps = (int) record2.GetItem(0x34).GetDouble(0);
                            exer.rationed_px = (int) record2.GetItem(0x35).GetDouble(0);
                            exer.bonus_ps = (int) record2.GetItem(0x36).GetDouble(0);
                            // The list on Rsp2005_1 is named exer_grep; records are added in
                            // server order.
                            prod.exer_grep.Add(exer);
                        }
                    }
                    item.prod_grp.Add(prod);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Reads product-level prod_code, hq_type_code and crc, then index entries from group
        /// 0x4ea9. Each entry has f10_filepk truncated from a double, a title, and an Int8 group
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp2006(IHsCommMessage msg)
        {
            Rsp2006 item = new Rsp2006();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            item.crc = msg.GetItem(0x4e2f).GetInt32(0);
            IGroup group = msg.GetGroup(0x4ea9);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp2006_1 index = new Rsp2006_1();
                    IRecord record = group.GetRecord(i);
                    index.f10_filepk = (int) record.GetItem(0x4eb1).GetDouble(0);
                    index.f10_title = record.GetItem(0x4eb0).GetString(0);
                    index.f10_group = record.GetItem(0x4eaa).GetInt8(0);
                    item.f10_index_grp.Add(index);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Text entries come from group 0x4eb4. Each record carries its own error_no and
        /// original_data, so one response can mix entries with different error numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp2007(IHsCommMessage msg)
        {
            Rsp2007 item = new Rsp2007();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            IGroup group = msg.GetGroup(0x4eb4);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp2007_1 txt = new Rsp2007_1();
                    IRecord record = group.GetRecord(i);
                    txt.date = record.GetItem(0x4e49).GetInt32(0);
                    txt.time = record.GetItem(0x4eb2).GetInt32(0);
                    // Here f10_filepk is read as Int32, whereas DealRsp2006 reads the same field
                    // ID 0x4eb1 as a double and truncates it.
                    txt.f10_filepk = record.GetItem(0x4eb1).GetInt32(0);
                    txt.f10_title = record.GetItem(0x4eb0).GetString(0);
                    txt.f10_market = record.GetItem(0x4eab).GetInt8(0);
                    txt.f10_group = record.GetItem(0x4eaa).GetInt8(0);
                    txt.error_no = record.GetItem(0x4e30).GetInt32(0);
                    txt.original_data = record.GetItem(0x60).GetString(0);
                    item.f10_txt_grp.Add(txt);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Flat per-product reads from group 0x4e3e into Rsp2008_1, with no nested groups.
        /// shares_per_hand and exercise_price are truncated doubles; every other field uses its
        /// direct integer or string getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp2008(IHsCommMessage msg)
        {
            Rsp2008 item = new Rsp2008();
            // If the product group is missing, an Rsp2008 with no products is still dispatched.
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp2008_1 prod = new Rsp2008_1();
                    IRecord record = group.GetRecord(i);
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.prod_name = record.GetItem(0x37).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.symbol_detail = record.GetItem(0x4ed1).GetString(0);
                    // enable and can_trade are kept as Int32 values, not converted to bool.
                    prod.enable = record.GetItem(0x4ebf).GetInt32(0);
                    prod.can_trade = record.GetItem(0x4ec0).GetInt32(0);
                    prod.money_type = record.GetItem(0x4e40).GetString(0);
                    prod.price_scale_unit = record.GetItem(0x4ecd).GetString(0);
                    prod.min_move = record.GetItem(0x4ece).GetInt32(0);
                    prod.big_point_value = record.GetItem(0x4ecf).GetInt32(0);
                    prod.bid_ask_depth = record.GetItem(0x4ed0).GetInt32(0);
                    prod.shares_per_hand = (int) record.GetItem(0x48).GetDouble(0);
                    prod.max_market_order_volume = record.GetItem(0x4ec1).GetInt32(0);
                    prod.limit_market_order_volume = record.GetItem(0x4ec2).GetInt32(0);
                    prod.max_limit_shares = record.GetItem(0x4ec3).GetInt32(0);
                    // margin_rate is stored as the string sent; no number is parsed from it here.
                    prod.margin_rate = record.GetItem(0x4ec4).GetString(0);
                    prod.margin_model = record.GetItem(0x4ec5).GetInt32(0);
                    prod.code_type = record.GetItem(0x4ec6).GetInt32(0);
                    prod.relative_code = record.GetItem(0x4ebc).GetString(0);
                    prod.contract_year = record.GetItem(0x4ec7).GetInt32(0);
                    prod.contract_month = record.GetItem(0x4ec8).GetInt32(0);
                    prod.expire_date = record.GetItem(0x4e8e).GetInt32(0);
                    prod.is_series = record.GetItem(0x4ec9).GetInt32(0);
                    prod.op_type = record.GetItem(0x4eca).GetInt32(0);
                    prod.op_style = record.GetItem(0x4ecb).GetInt32(0);
                    prod.exercise_price = (int) record.GetItem(0x4e87).GetDouble(0);
                    prod.broker_code = record.GetItem(0x4ecc).GetString(0);
                    prod.exercise_date = record.GetItem(0x4e86).GetInt32(0);
                    prod.underlying = record.GetItem(0x4e85).GetString(0);
                    item.prod_grp.Add(prod);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Parses the largest per-product record in this class: scalar quote fields, bid and offer
        /// levels from groups 0x2754 and 0x2755 with per-order amounts in nested group 0x49, lists
        /// from groups 0x3f1 and 0x3f2, and chi_spelling from group 0x4e9a. DealRsp5001 and
        /// DealRsp8001 repeat the same per-record reads, so the three stay consistent only if
        /// changed together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp3001(IHsCommMessage msg)
        {
            Rsp3001 item = new Rsp3001();
            // hq_level is read once per message from field 0x3d, not once per product.
            item.hq_level = msg.GetItem(0x3d).GetInt8(0);
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp3001_2 bid;
                    Rsp3001_4 offer;
                    Rsp3001_1 prod = new Rsp3001_1();
                    IRecord record = group.GetRecord(i);
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.prod_name = record.GetItem(0x37).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.industry_code = record.GetItem(0x4e3f).GetString(0);
                    prod.money_type = record.GetItem(0x4e40).GetString(0);
                    // data_timestamp and business_count are Int32, while business_amount and the
                    // other volumes are Int64, each following the getter used.
                    prod.data_timestamp = record.GetItem(0x27c2).GetInt32(0);
                    prod.trade_mins = record.GetItem(0x4e5b).GetInt32(0);
                    prod.trade_status = record.GetItem(0x2797).GetString(0);
                    // Price fields arrive as doubles and are truncated into long. For example,
                    // 12.99 becomes 12, so any fractional part sent on the wire is lost here.
                    prod.preclose_px = (long) record.GetItem(0x8c).GetDouble(0);
                    prod.open_px = (long) record.GetItem(0x2722).GetDouble(0);
                    prod.last_px = (long) record.GetItem(0x1f).GetDouble(0);
                    prod.high_px = (long) record.GetItem(0x14c).GetDouble(0);
                    prod.low_px = (long) record.GetItem(0x14d).GetDouble(0);
                    prod.close_px = (long) record.GetItem(0x27dc).GetDouble(0);
                    prod.avg_px = (long) record.GetItem(0x31).GetDouble(0);
                    prod.wavg_px = (long) record.GetItem(50).GetDouble(0);
                    prod.business_count = record.GetItem(0x2137).GetInt32(0);
                    prod.business_amount = record.GetItem(0x183).GetInt64(0);
                    prod.business_balance = record.GetItem(0x2138).GetInt64(0);
                    prod.business_balance_scale = record.GetItem(0x4eb6).GetInt64(0);
                    prod.up_px = (long) record.GetItem(0x4e3c).GetDouble(0);
                    prod.down_px = (long) record.GetItem(0x4e3d).GetDouble(0);
                    prod.current_amount = record.GetItem(30).GetInt64(0);
                    prod.business_amount_in = record.GetItem(0x4e41).GetInt64(0);
                    prod.business_amount_out = record.GetItem(0x4e42).GetInt64(0);
                    prod.tot_buy_amount = record.GetItem(0x273b).GetInt64(0);
                    prod.tot_sell_amount = record.GetItem(0x273c).GetInt64(0);
                    prod.wavg_bid_px = (long) record.GetItem(0x2737).GetDouble(0);
                    prod.wavg_offer_px = (long) record.GetItem(0x2738).GetDouble(0);
                    // Bid levels: one Rsp3001_2 per record, with price, total amount and count,
                    // plus per-order entries from the record's own group 0x49. A product with 5
                    // bid levels of 2 orders each ends with 5 bid_grp entries holding 10
                    // entrust_grp entries in total.
                    IGroup group2 = record.GetGroup(0x2754);
                    if (group2 != null)
                    {
                        for (int j = 0; j < group2.RecordCount; j++)
                        {
                            IRecord record2 = group2.GetRecord(j);
                            bid = new Rsp3001_2();
                            bid.entrust_px = (long) record2.GetItem(0x4e63).GetDouble(0);
                            bid.total_entrust_amount = record2.GetItem(0x27).GetInt64(0);
                            bid.entrust_count = record2.GetItem(0x2753).GetInt32(0);
                            // The nested group 0x49 is read from the level record, not the product
                            // record. The same ID appears under offer levels, so the parent record
                            // decides which list an order lands in.
                            IGroup group4 = record2.GetGroup(0x49);
                            if (group4 != null)
                            {
                                for (int k = 0; k < group4.RecordCount; k++)
                                {
                                    Rsp3001_3 bidEntrust;
                                    IRecord record3 = group4.GetRecord(k);
                                    bidEntrust = new Rsp3001_3();
                                    bidEntrust.entrust_amount = record3.GetItem(0x26).GetInt32(0);
                                    bid.entrust_grp.Add(bidEntrust);
                                }
                            }
                            prod.bid_grp.Add(bid);
                        }
                    }
                    // Offer levels mirror the bid loop using Rsp3001_4 and Rsp3001_5, reading
                    // group 0x2755 instead of 0x2754. Both loops use field IDs 0x4e63, 0x27,
                    // 0x2753 and 0x26.
                    IGroup group5 = record.GetGroup(0x2755);
                    if (group5 != null)
                    {
                        for (int m = 0; m < group5.RecordCount; m++)
                        {
                            IRecord record4 = group5.GetRecord(m);
                            offer = new Rsp3001_4();
                            offer.entrust_px = (long) record4.GetItem(0x4e63).GetDouble(0);
                            offer.total_entrust_amount = record4.GetItem(0x27).GetInt64(0);
                            offer.entrust_count = record4.GetItem(0x2753).GetInt32(0);
                            IGroup group7 = record4.GetGroup(0x49);
                            if (group7 != null)
                            {
                                for (int n = 0; n < group7.RecordCount; n++)
                                {
                                    IRecord record5 = group7.GetRecord(n);
                                    Rsp3001_5 offerEntrust = new Rsp3001_5();
                                    offerEntrust.entrust_amount = record5.GetItem(0x26).GetInt32(0);
                                    offer.entrust_grp.Add(offerEntrust);
                                }
                            }
                            prod.offer_grp.Add(offer);
                        }
                    }
                    // The remaining quote fields are read as doubles and truncated to int or long,
                    // as each property requires.
                    prod.entrust_rate = (int) record.GetItem(0x63).GetDouble(0);
                    prod.entrust_diff = (long) record.GetItem(0x65).GetDouble(0);
                    prod.w52_low_px = (long) record.GetItem(0x4e43).GetDouble(0);
                    prod.w52_high_px = (long) record.GetItem(0x4e44).GetDouble(0);
                    prod.px_change = (long) record.GetItem(0x4e45).GetDouble(0);
                    prod.amplitude = (int) record.GetItem(0x2e).GetDouble(0);
                    prod.px_change_rate = (int) record.GetItem(0x4e46).GetDouble(0);
                    prod.popc_px = (long) record.GetItem(0x4e47).GetDouble(0);
                    prod.trade_section = (int) record.GetItem(0x4e5c).GetDouble(0);
                    // svol, like total_shares below, is read with GetInt64 rather than through a
                    // double.
                    prod.svol = record.GetItem(0x4e48).GetInt64(0);
                    prod.circulation_amount = (long) record.GetItem(110).GetDouble(0);
                    prod.total_shares = record.GetItem(0x4e5f).GetInt64(0);
                    prod.market_value = (long) record.GetItem(0x5b).GetDouble(0);
                    prod.circulation_value = (long) record.GetItem(0x6f).GetDouble(0);
                    prod.vol_ratio = (int) record.GetItem(0x22).GetDouble(0);
                    prod.turnover_ratio = (int) record.GetItem(0x61).GetDouble(0);
                    prod.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    prod.prev_amount = (long) record.GetItem(0x7a).GetDouble(0);
                    prod.amount_delta = (long) record.GetItem(0x7b).GetDouble(0);
                    prod.prev_settlement = (long) record.GetItem(0x1c).GetDouble(0);
                    prod.settlement = (long) record.GetItem(0x1b).GetDouble(0);
                    prod.iopv = (long) record.GetItem(0x1d).GetDouble(0);
                    prod.debt_fund_value = (long) record.GetItem(90).GetDouble(0);
                    prod.eps = (int) record.GetItem(0x70).GetDouble(0);
                    prod.bps = (int) record.GetItem(0x5e).GetDouble(0);
                    prod.dyn_pb_rate = (int) record.GetItem(0x2d).GetDouble(0);
                    prod.pe_rate = (int) record.GetItem(0x4e60).GetDouble(0);
                    prod.fin_quarter = (int) record.GetItem(0x71).GetDouble(0);
                    prod.fin_end_date = (int) record.GetItem(0x72).GetDouble(0);
                    prod.shares_per_hand = (int) record.GetItem(0x48).GetDouble(0);
                    prod.rise_count = (int) record.GetItem(0x7c).GetDouble(0);
                    prod.fall_count = (int) record.GetItem(0x7d).GetDouble(0);
                    prod.member_count = (int) record.GetItem(0x7e).GetDouble(0);
                    // Group 0x3f1 fills rise_first_grp and group 0x3f2 fills fall_first_grp. Each
                    // record gives code, name, type code, last_px and px_change_rate.
                    IGroup group8 = record.GetGroup(0x3f1);
                    if (group8 != null)
                    {
                        for (int p = 0; p < group8.RecordCount; p++)
                        {
                            IRecord record6 = group8.GetRecord(p);
                            Rsp3001_6 riseProd = new Rsp3001_6();
                            riseProd.prod_code = record6.GetItem(0x30).GetString(0);
                            riseProd.prod_name = record6.GetItem(0x37).GetString(0);
                            riseProd.hq_type_code = record6.GetItem(0xa7).GetString(0);
                            riseProd.last_px = (long) record6.GetItem(0x1f).GetDouble(0);
                            riseProd.px_change_rate = (int) record6.GetItem(0x4e46).GetDouble(0);
                            prod.rise_first_grp.Add(riseProd);
                        }
                    }
                    IGroup group10 = record.GetGroup(0x3f2);
                    if (group10 != null)
                    {
                        for (int q = 0; q < group10.RecordCount; q++)
                        {
                            IRecord record7 = group10.GetRecord(q);
                            Rsp3001_7 fallProd = new Rsp3001_7();
                            fallProd.prod_code = record7.GetItem(0x30).GetString(0);
                            fallProd.prod_name = record7.GetItem(0x37).GetString(0);
                            fallProd.hq_type_code = record7.GetItem(0xa7).GetString(0);
                            fallProd.last_px = (long) record7.GetItem(0x1f).GetDouble(0);
                            fallProd.px_change_rate = (int) record7.GetItem(0x4e46).GetDouble(0);
                            prod.fall_first_grp.Add(fallProd);
                        }
                    }
                    // Further scalar reads: the dates here come in as Int32 except issue_date,
                    // which is truncated from a double.
                    prod.special_marker = (long) record.GetItem(0x4e84).GetDouble(0);
                    prod.underlying = record.GetItem(0x4e85).GetString(0);
                    prod.exercise_date = record.GetItem(0x4e86).GetInt32(0);
                    prod.exercise_price = (long) record.GetItem(0x4e87).GetDouble(0);
                    prod.contract_unit = record.GetItem(0x4e88).GetInt32(0);
                    prod.contract_code = record.GetItem(0x4e89).GetString(0);
                    prod.exercise_type = record.GetItem(0x4e8a).GetString(0);
                    prod.call_put = record.GetItem(0x4e8b).GetString(0);
                    prod.start_trade_date = record.GetItem(0x4e8c).GetInt32(0);
                    prod.end_trade_date = record.GetItem(0x4e8d).GetInt32(0);
                    prod.expire_date = record.GetItem(0x4e8e).GetInt32(0);
                    prod.security_status_flag = record.GetItem(0x4e8f).GetInt32(0);
                    prod.tick_size = (int) record.GetItem(0x4e90).GetDouble(0);
                    prod.trading_phase_code = record.GetItem(0x4e91).GetString(0);
                    prod.auction_price = (int) record.GetItem(0x4e92).GetDouble(0);
                    prod.matched_qty = (long) record.GetItem(0x4e93).GetDouble(0);
                    prod.min5_chgpct = (int) record.GetItem(0x2f).GetDouble(0);
                    prod.issue_date = (int) record.GetItem(0x4e98).GetDouble(0);
                    prod.ipo_price = (long) record.GetItem(0x4e99).GetDouble(0);
                    // chi_spelling strings come from group 0x4e9a, the same group and field IDs
                    // that DealRsp2003 uses.
                    IGroup group11 = record.GetGroup(0x4e9a);
                    if (group11 != null)
                    {
                        for (int r = 0; r < group11.RecordCount; r++)
                        {
                            IRecord record8 = group11.GetRecord(r);
                            Rsp3001_8 spelling = new Rsp3001_8();
                            spelling.chi_spelling = record8.GetItem(0x4e97).GetString(0);
                            prod.chi_spelling_grp.Add(spelling);
                        }
                    }
                    // The last scalars of the product. item.prod_grp receives the product only
                    // after all of its lists are filled.
                    prod.gamma_index = (long) record.GetItem(0x4ea2).GetDouble(0);
                    prod.delta_index = (long) record.GetItem(0x4ea3).GetDouble(0);
                    prod.real_leverage = (long) record.GetItem(0x4ea4).GetDouble(0);
                    prod.option_price = (long) record.GetItem(0x4ea5).GetDouble(0);
                    prod.neeq_maker_count = record.GetItem(0x4eb8).GetInt32(0);
                    prod.total_offerqty = (long) record.GetItem(0x4ed3).GetDouble(0);
                    prod.total_bidqty = (long) record.GetItem(0x4ed4).GetDouble(0);
                    prod.total_offer_turnover = (long) record.GetItem(0x4ed5).GetDouble(0);
                    prod.total_bid_turnover = (long) record.GetItem(0x4ed6).GetDouble(0);
                    item.prod_grp.Add(prod);
                }
            }
            // Dispatch runs first. The fallback runs only when Dispatch returns false (no entry
            // under the key) and respon3001 is set, and it gets true as its flag. A response for a
            // registered key therefore reaches only that callback, one with no registered key
            // reaches respon3001, and when neither exists the result is dropped.
            if (!this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true) && (this.respon3001 != null))
            {
                this.respon3001(item, true);
            }
        }

        /// <summary>
        /// Products from group 0x4e3e with code, name, type code and a truncated special_marker.
        /// Unlike the other 3000-series handlers here, this one has no respon delegate fallback, so
        /// an unmatched response is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp3002(IHsCommMessage msg)
        {
            Rsp3002_1 prod;
            Rsp3002 item = new Rsp3002();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    prod = new Rsp3002_1();
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.prod_name = record.GetItem(0x37).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.special_marker = (long) record.GetItem(0x4e84).GetDouble(0);
                    item.prod_grp.Add(prod);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Products from group 0x4e3e, each with a transcation_grp list from nested group 0x4ea6.
        /// Each entry holds time, price, amount, count, direction and kind. Dispatched with the
        /// respon3003 fallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp3003(IHsCommMessage msg)
        {
            Rsp3003_2 trans;
            Rsp3003 item = new Rsp3003();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    Rsp3003_1 prod = new Rsp3003_1();
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    IGroup group3 = record.GetGroup(0x4ea6);
                    if (group3 != null)
                    {
                        for (int j = 0; j < group3.RecordCount; j++)
                        {
                            IRecord record2 = group3.GetRecord(j);
                            trans = new Rsp3003_2();
                            trans.business_time = record2.GetItem(0x4e2e).GetInt32(0);
                            trans.hq_px = record2.GetItem(0x2c).GetInt32(0);
                            trans.business_amount = record2.GetItem(0x183).GetInt64(0);
                            trans.business_count = record2.GetItem(0x2137).GetInt32(0);
                            // business_direction and trans_kind are read as Int32, so the (int)
                            // casts change nothing. DealRsp3004 reads the same two field IDs as
                            // doubles.
                            trans.business_direction = (int) record2.GetItem(0x6d).GetInt32(0);
                            trans.trans_kind = (int) record2.GetItem(0x4ea7).GetInt32(0);
                            prod.transcation_grp.Add(trans);
                        }
                    }
                    item.prod_grp.Add(prod);
                }
            }
            // Same fallback rule as DealRsp3001: respon3003 is called only when no pending entry
            // matched.
            if (!this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true) && (this.respon3003 != null))
            {
                this.respon3003(item, true);
            }
        }

        /// <summary>
        /// Same layout as DealRsp3003, using the Rsp3004 types. Products read prod_code before
        /// hq_type_code, the reverse of 3003, which does not change the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp3004(IHsCommMessage msg)
        {
            Rsp3004_2 trans;
            Rsp3004 item = new Rsp3004();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    Rsp3004_1 prod = new Rsp3004_1();
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    IGroup group3 = record.GetGroup(0x4ea6);
                    if (group3 != null)
                    {
                        for (int j = 0; j < group3.RecordCount; j++)
                        {
                            IRecord record2 = group3.GetRecord(j);
                            trans = new Rsp3004_2();
                            trans.business_time = record2.GetItem(0x4e2e).GetInt32(0);
                            trans.hq_px = record2.GetItem(0x2c).GetInt32(0);
                            trans.business_amount = record2.GetItem(0x183).GetInt64(0);
                            trans.business_count = record2.GetItem(0x2137).GetInt32(0);
                            // Here direction and kind come through GetDouble and are truncated, so
                            // 1.0 becomes 1.
                            trans.business_direction = (int) record2.GetItem(0x6d).GetDouble(0);
                            trans.trans_kind = (int) record2.GetItem(0x4ea7).GetDouble(0);
                            prod.transcation_grp.Add(trans);
                        }
                    }
                    item.prod_grp.Add(prod);
                }
            }
            // Falls back to respon3004 under the same condition as the other 3000-series handlers.
            if (!this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true) && (this.respon3004 != null))
            {
                this.respon3004(item, true);
            }
        }

        /// <summary>
        /// Per-product tick records from nested group 0x4e95, stored in a list named
        /// underlying_grp. Each record holds a timestamp, phase code, direction, last price,
        /// amount, business_no, time and record_status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp3005(IHsCommMessage msg)
        {
            Rsp3005_2 tick;
            Rsp3005 item = new Rsp3005();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    Rsp3005_1 prod = new Rsp3005_1();
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    // Group 0x4e95 is also the nested group ID that DealRsp2004 reads, but here
                    // each record is parsed as an Rsp3005_2 with different fields.
                    IGroup group3 = record.GetGroup(0x4e95);
                    if (group3 != null)
                    {
                        for (int j = 0; j < group3.RecordCount; j++)
                        {
                            IRecord record2 = group3.GetRecord(j);
                            tick = new Rsp3005_2();
                            tick.data_timestamp = record2.GetItem(0x27c2).GetInt32(0);
                            tick.trading_phase_code = record2.GetItem(0x4e91).GetString(0);
                            tick.business_direction = (int) record2.GetItem(0x6d).GetDouble(0);
                            tick.last_px = (long) record2.GetItem(0x1f).GetDouble(0);
                            tick.business_amount = record2.GetItem(0x183).GetInt64(0);
                            tick.business_no = record2.GetItem(0x6b).GetInt32(0);
                            tick.business_time = record2.GetItem(0x4e2e).GetInt32(0);
                            tick.record_status = (int) record2.GetItem(0x4eb7).GetDouble(0);
                            prod.underlying_grp.Add(tick);
                        }
                    }
                    item.prod_grp.Add(prod);
                }
            }
            // An unmatched 3005 response goes to respon3005 when it is set.
            if (!this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true) && (this.respon3005 != null))
            {
                this.respon3005(item, true);
            }
        }

        /// <summary>
        /// Bid and offer levels per product from groups 0x2754 and 0x2755. Each level holds only a
        /// truncated spread_level and per-order amounts from nested group 0x49; unlike DealRsp3001,
        /// no price or count is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp3006(IHsCommMessage msg)
        {
            Rsp3006 item = new Rsp3006();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    Rsp3006_1 prod = new Rsp3006_1();
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    IGroup group3 = record.GetGroup(0x2754);
                    if (group3 != null)
                    {
                        for (int j = 0; j < group3.RecordCount; j++)
                        {
                            Rsp3006_3 bidEntrust;
                            IRecord record2 = group3.GetRecord(j);
                            Rsp3006_2 bid = new Rsp3006_2();
                            bid.spread_level = (int) record2.GetItem(0x4eb9).GetDouble(0);
                            IGroup group4 = record2.GetGroup(0x49);
                            if (group4 != null)
                            {
                                for (int k = 0; k < group4.RecordCount; k++)
                                {
                                    IRecord record3 = group4.GetRecord(k);
                                    bidEntrust = new Rsp3006_3();
                                    bidEntrust.entrust_amount = record3.GetItem(0x26).GetInt32(0);
                                    bid.entrust_grp.Add(bidEntrust);
                                }
                            }
                            prod.bid_grp.Add(bid);
                        }
                    }
                    IGroup group5 = record.GetGroup(0x2755);
                    if (group5 != null)
                    {
                        for (int m = 0; m < group5.RecordCount; m++)
                        {
                            Rsp3006_5 offerEntrust;
                            IRecord record4 = group5.GetRecord(m);
                            Rsp3006_4 offer = new Rsp3006_4();
                            offer.spread_level = (int) record4.GetItem(0x4eb9).GetDouble(0);
                            IGroup group7 = record4.GetGroup(0x49);
                            if (group7 != null)
                            {
                                for (int n = 0; n < group7.RecordCount; n++)
                                {
                                    IRecord record5 = group7.GetRecord(n);
                                    offerEntrust = new Rsp3006_5();
                                    offerEntrust.entrust_amount = record5.GetItem(0x26).GetInt32(0);
                                    offer.entrust_grp.Add(offerEntrust);
                                }
                            }
                            prod.offer_grp.Add(offer);
                        }
                    }
                    item.prod_grp.Add(prod);
                }
            }
            // Same fallback rule with respon3006. When both a registered entry and respon3006
            // exist, only the entry is called.
            if (!this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true) && (this.respon3006 != null))
            {
                this.respon3006(item, true);
            }
        }

        /// <summary>
        /// Per-product results from group 0x4e3e, each carrying its own error_no, so one response
        /// can report success for some products and failure for others. hq_level comes from field
        /// 0x3d and sub_type from field 13, both at message level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp4001(IHsCommMessage msg)
        {
            Rsp4001 item = new Rsp4001();
            item.hq_level = msg.GetItem(0x3d).GetInt8(0);
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp4001_1 prod = new Rsp4001_1();
                    IRecord record = group.GetRecord(i);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.error_no = record.GetItem(0x4e30).GetInt32(0);
                    item.prod_grp.Add(prod);
                }
            }
            // sub_type is read after the group but stored on the top-level object; the read order
            // does not affect the values.
            item.sub_type = msg.GetItem(13).GetInt32(0);
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Same record layout as DealRsp4001 but without hq_level: per-product type code, code and
        /// error_no, then sub_type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp4002(IHsCommMessage msg)
        {
            Rsp4002 item = new Rsp4002();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp4002_1 prod = new Rsp4002_1();
                    IRecord record = group.GetRecord(i);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.error_no = record.GetItem(0x4e30).GetInt32(0);
                    item.prod_grp.Add(prod);
                }
            }
            item.sub_type = msg.GetItem(13).GetInt32(0);
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Identical parse to DealRsp4002, producing Rsp4003 and Rsp4003_1 objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp4003(IHsCommMessage msg)
        {
            Rsp4003 item = new Rsp4003();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp4003_1 prod = new Rsp4003_1();
                    IRecord record = group.GetRecord(i);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.error_no = record.GetItem(0x4e30).GetInt32(0);
                    item.prod_grp.Add(prod);
                }
            }
            item.sub_type = msg.GetItem(13).GetInt32(0);
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Identical parse again, into Rsp4004 objects. Only the result type lets a callback tell
        /// responses 4002 to 4005 apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp4004(IHsCommMessage msg)
        {
            Rsp4004 item = new Rsp4004();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp4004_1 prod = new Rsp4004_1();
                    IRecord record = group.GetRecord(i);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.error_no = record.GetItem(0x4e30).GetInt32(0);
                    item.prod_grp.Add(prod);
                }
            }
            item.sub_type = msg.GetItem(13).GetInt32(0);
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Last of the five per-product error_no handlers. Like the others, it dispatches once with
        /// removal and has no fallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp4005(IHsCommMessage msg)
        {
            Rsp4005 item = new Rsp4005();
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp4005_1 prod = new Rsp4005_1();
                    IRecord record = group.GetRecord(i);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.error_no = record.GetItem(0x4e30).GetInt32(0);
                    item.prod_grp.Add(prod);
                }
            }
            item.sub_type = msg.GetItem(13).GetInt32(0);
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Parses a sorted product list: message-level sort parameters, a list of type codes from
        /// group 0x4e67, then full product records from group 0x4e66 into sort_prod_grp. Each
        /// product is read field for field like DealRsp3001, including bid and offer levels, rise
        /// and fall lists, and spellings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp5001(IHsCommMessage msg)
        {
            Rsp5001_2 prod;
            Rsp5001_3 bid;
            Rsp5001_5 offer;
            Rsp5001_7 riseProd;
            Rsp5001_8 fallProd;
            Rsp5001_9 spelling;
            Rsp5001 item = new Rsp5001();
            // sort_type is read with GetInt8, while all_data_flag further down is a double cast to
            // byte, so 1.0 becomes 1.
            item.sort_type = msg.GetItem(0x66).GetInt8(0);
            IGroup group = msg.GetGroup(0x4e67);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    // Each record of group 0x4e67 adds one hq_type_code to sort_type_grp.
                    Rsp5001_1 sortType = new Rsp5001_1();
                    IRecord record = group.GetRecord(i);
                    sortType.hq_type_code = record.GetItem(0xa7).GetString(0);
                    item.sort_type_grp.Add(sortType);
                }
            }
            item.sort_field_id = msg.GetItem(0x4e64).GetInt32(0);
            // A double outside 0–255 cast to byte in an unchecked context gives an unspecified
            // value. This handler only stores the flag; unlike DealRsp6002, the flag does not
            // change how it dispatches.
            item.all_data_flag = (byte) msg.GetItem(0x73).GetDouble(0);
            item.sort_field_name = msg.GetItem(0x4e62).GetString(0);
            item.special_marker = (long) msg.GetItem(0x4e84).GetDouble(0);
            // start_pos uses field ID 0xc352, which DealRsp6005, DealRsp6009 and DealRsp8001 also
            // read.
            item.start_pos = msg.GetItem(0xc352).GetInt32(0);
            // Product records come from group 0x4e66 here, whereas DealRsp3001 and DealRsp8001
            // read products from group 0x4e3e.
            IGroup group3 = msg.GetGroup(0x4e66);
            if (group3 != null)
            {
                for (int j = 0; j < group3.RecordCount; j++)
                {
                    IGroup group4;
                    IGroup group5;
                    IGroup group6;
                    IGroup group7;
                    IRecord record3 = group3.GetRecord(j);
                    prod = new Rsp5001_2();
                    prod.prod_code = record3.GetItem(0x30).GetString(0);
                    prod.prod_name = record3.GetItem(0x37).GetString(0);
                    prod.hq_type_code = record3.GetItem(0xa7).GetString(0);
                    prod.industry_code = record3.GetItem(0x4e3f).GetString(0);
                    prod.money_type = record3.GetItem(0x4e40).GetString(0);
                    prod.data_timestamp = record3.GetItem(0x27c2).GetInt32(0);
                    prod.trade_mins = record3.GetItem(0x4e5b).GetInt32(0);
                    prod.trade_status = record3.GetItem(0x2797).GetString(0);
                    prod.preclose_px = (long) record3.GetItem(0x8c).GetDouble(0);
                    prod.open_px = (long) record3.GetItem(0x2722).GetDouble(0);
                    prod.last_px = (long) record3.GetItem(0x1f).GetDouble(0);
                    prod.high_px = (long) record3.GetItem(0x14c).GetDouble(0);
                    prod.low_px = (long) record3.GetItem(0x14d).GetDouble(0);
                    prod.close_px = (long) record3.GetItem(0x27dc).GetDouble(0);
                    prod.avg_px = (long) record3.GetItem(0x31).GetDouble(0);
                    prod.wavg_px = (long) record3.GetItem(50).GetDouble(0);
                    prod.business_count = record3.GetItem(0x2137).GetInt32(0);
                    prod.business_amount = record3.GetItem(0x183).GetInt64(0);
                    prod.business_balance = record3.GetItem(0x2138).GetInt64(0);
                    prod.business_balance_scale = record3.GetItem(0x4eb6).GetInt64(0);
                    prod.up_px = (long) record3.GetItem(0x4e3c).GetDouble(0);
                    prod.down_px = (long) record3.GetItem(0x4e3d).GetDouble(0);
                    prod.current_amount = record3.GetItem(30).GetInt64(0);
                    prod.business_amount_in = record3.GetItem(0x4e41).GetInt64(0);
                    prod.business_amount_out = record3.GetItem(0x4e42).GetInt64(0);
                    prod.tot_buy_amount = record3.GetItem(0x273b).GetInt64(0);
                    prod.tot_sell_amount = record3.GetItem(0x273c).GetInt64(0);
                    prod.wavg_bid_px = (long) record3.GetItem(0x2737).GetDouble(0);
                    prod.wavg_offer_px = (long) record3.GetItem(0x2738).GetDouble(0);
                    // Bid levels with nested orders, parsed as in DealRsp3001 but into Rsp5001_3
                    // and Rsp5001_4.
                    group4 = record3.GetGroup(0x2754);
                    if (group4 != null)
                    {
                        for (int k = 0; k < group4.RecordCount; k++)
                        {
                            IRecord record4 = group4.GetRecord(k);
                            bid = new Rsp5001_3();
                            bid.entrust_px = (long) record4.GetItem(0x4e63).GetDouble(0);
                            bid.total_entrust_amount = record4.GetItem(0x27).GetInt64(0);
                            bid.entrust_count = record4.GetItem(0x2753).GetInt32(0);
                            group5 = record4.GetGroup(0x49);
                            if (group5 != null)
                            {
                                for (int m = 0; m < group5.RecordCount; m++)
                                {
                                    IRecord record5 = group5.GetRecord(m);
                                    Rsp5001_4 bidEntrust = new Rsp5001_4();
                                    bidEntrust.entrust_amount = record5.GetItem(0x26).GetInt32(0);
                                    bid.entrust_grp.Add(bidEntrust);
                                }
                            }
                            prod.bid_grp.Add(bid);
                        }
                    }
                    // Offer levels with nested orders, matching the bid loop above, into Rsp5001_5
                    // and Rsp5001_6.
                    group6 = record3.GetGroup(0x2755);
                    if (group6 != null)
                    {
                        for (int n = 0; n < group6.RecordCount; n++)
                        {
                            IGroup group8;
                            IRecord record6 = group6.GetRecord(n);
                            offer = new Rsp5001_5();
                            offer.entrust_px = (long) record6.GetItem(0x4e63).GetDouble(0);
                            offer.total_entrust_amount = record6.GetItem(0x27).GetInt64(0);
                            offer.entrust_count = record6.GetItem(0x2753).GetInt32(0);
                            group8 = record6.GetGroup(0x49);
                            if (group8 != null)
                            {
                                for (int p = 0; p < group8.RecordCount; p++)
                                {
                                    IRecord record7 = group8.GetRecord(p);
                                    Rsp5001_6 offerEntrust = new Rsp5001_6();
                                    offerEntrust.entrust_amount = record7.GetItem(0x26).GetInt32(0);
                                    offer.entrust_grp.Add(offerEntrust);
                                }
                            }
                            prod.offer_grp.Add(offer);
                        }
                    }
                    prod.entrust_rate = (int) record3.GetItem(0x63).GetDouble(0);
                    prod.entrust_diff = (long) record3.GetItem(0x65).GetDouble(0);
                    prod.w52_low_px = (long) record3.GetItem(0x4e43).GetDouble(0);
                    prod.w52_high_px = (long) record3.GetItem(0x4e44).GetDouble(0);
                    prod.px_change = (long) record3.GetItem(0x4e45).GetDouble(0);
                    prod.amplitude = (int) record3.GetItem(0x2e).GetDouble(0);
                    prod.px_change_rate = (int) record3.GetItem(0x4e46).GetDouble(0);
                    prod.popc_px = (long) record3.GetItem(0x4e47).GetDouble(0);
                    prod.trade_section = (int) record3.GetItem(0x4e5c).GetDouble(0);
                    prod.svol = record3.GetItem(0x4e48).GetInt64(0);
                    prod.circulation_amount = (long) record3.GetItem(110).GetDouble(0);
                    prod.total_shares = record3.GetItem(0x4e5f).GetInt64(0);
                    prod.market_value = (long) record3.GetItem(0x5b).GetDouble(0);
                    prod.circulation_value = (long) record3.GetItem(0x6f).GetDouble(0);
                    prod.vol_ratio = (int) record3.GetItem(0x22).GetDouble(0);
                    prod.turnover_ratio = (int) record3.GetItem(0x61).GetDouble(0);
                    prod.amount = (long) record3.GetItem(0x5f).GetDouble(0);
                    prod.prev_amount = (long) record3.GetItem(0x7a).GetDouble(0);
                    prod.amount_delta = (long) record3.GetItem(0x7b).GetDouble(0);
                    prod.prev_settlement = (long) record3.GetItem(0x1c).GetDouble(0);
                    prod.settlement = (long) record3.GetItem(0x1b).GetDouble(0);
                    prod.iopv = (long) record3.GetItem(0x1d).GetDouble(0);
                    prod.debt_fund_value = (long) record3.GetItem(90).GetDouble(0);
                    prod.eps = (int) record3.GetItem(0x70).GetDouble(0);
                    prod.bps = (int) record3.GetItem(0x5e).GetDouble(0);
                    prod.dyn_pb_rate = (int) record3.GetItem(0x2d).GetDouble(0);
                    prod.pe_rate = (int) record3.GetItem(0x4e60).GetDouble(0);
                    prod.fin_quarter = (int) record3.GetItem(0x71).GetDouble(0);
                    prod.fin_end_date = (int) record3.GetItem(0x72).GetDouble(0);
                    prod.shares_per_hand = (int) record3.GetItem(0x48).GetDouble(0);
                    prod.rise_count = (int) record3.GetItem(0x7c).GetDouble(0);
                    prod.fall_count = (int) record3.GetItem(0x7d).GetDouble(0);
                    prod.member_count = (int) record3.GetItem(0x7e).GetDouble(0);
                    // Rise and fall lists as in DealRsp3001, into Rsp5001_7 and Rsp5001_8.
                    IGroup group10 = record3.GetGroup(0x3f1);
                    if (group10 != null)
                    {
                        for (int q = 0; q < group10.RecordCount; q++)
                        {
                            IRecord record9 = group10.GetRecord(q);
                            riseProd = new Rsp5001_7();
                            riseProd.prod_code = record9.GetItem(0x30).GetString(0);
                            riseProd.prod_name = record9.GetItem(0x37).GetString(0);
                            riseProd.hq_type_code = record9.GetItem(0xa7).GetString(0);
                            riseProd.last_px = (long) record9.GetItem(0x1f).GetDouble(0);
                            riseProd.px_change_rate = (int) record9.GetItem(0x4e46).GetDouble(0);
                            prod.rise_first_grp.Add(riseProd);
                        }
                    }
                    IGroup group11 = record3.GetGroup(0x3f2);
                    if (group11 != null)
                    {
                        for (int r = 0; r < group11.RecordCount; r++)
                        {
                            IRecord record10 = group11.GetRecord(r);
                            fallProd = new Rsp5001_8();
                            fallProd.prod_code = record10.GetItem(0x30).GetString(0);
                            fallProd.prod_name = record10.GetItem(0x37).GetString(0);
                            fallProd.hq_type_code = record10.GetItem(0xa7).GetString(0);
                            fallProd.last_px = (long) record10.GetItem(0x1f).GetDouble(0);
                            fallProd.px_change_rate = (int) record10.GetItem(0x4e46).GetDouble(0);
                            prod.fall_first_grp.Add(fallProd);
                        }
                    }
                    prod.special_marker = (long) record3.GetItem(0x4e84).GetDouble(0);
                    prod.underlying = record3.GetItem(0x4e85).GetString(0);
                    prod.exercise_date = record3.GetItem(0x4e86).GetInt32(0);
                    prod.exercise_price = (long) record3.GetItem(0x4e87).GetDouble(0);
                    prod.contract_unit = record3.GetItem(0x4e88).GetInt32(0);
                    prod.contract_code = record3.GetItem(0x4e89).GetString(0);
                    prod.exercise_type = record3.GetItem(0x4e8a).GetString(0);
                    prod.call_put = record3.GetItem(0x4e8b).GetString(0);
                    prod.start_trade_date = record3.GetItem(0x4e8c).GetInt32(0);
                    prod.end_trade_date = record3.GetItem(0x4e8d).GetInt32(0);
                    prod.expire_date = record3.GetItem(0x4e8e).GetInt32(0);
                    prod.security_status_flag = record3.GetItem(0x4e8f).GetInt32(0);
                    prod.tick_size = (int) record3.GetItem(0x4e90).GetDouble(0);
                    prod.trading_phase_code = record3.GetItem(0x4e91).GetString(0);
                    prod.auction_price = (int) record3.GetItem(0x4e92).GetDouble(0);
                    prod.matched_qty = (long) record3.GetItem(0x4e93).GetDouble(0);
                    prod.min5_chgpct = (int) record3.GetItem(0x2f).GetDouble(0);
                    prod.issue_date = (int) record3.GetItem(0x4e98).GetDouble(0);
                    prod.ipo_price = (long) record3.GetItem(0x4e99).GetDouble(0);
                    // Spelling list from group 0x4e9a, read the same way as in DealRsp3001.
                    group7 = record3.GetGroup(0x4e9a);
                    if (group7 != null)
                    {
                        for (int s = 0; s < group7.RecordCount; s++)
                        {
                            IRecord record11 = group7.GetRecord(s);
                            spelling = new Rsp5001_9();
                            spelling.chi_spelling = record11.GetItem(0x4e97).GetString(0);
                            prod.chi_spelling_grp.Add(spelling);
                        }
                    }
                    prod.gamma_index = (long) record3.GetItem(0x4ea2).GetDouble(0);
                    prod.delta_index = (long) record3.GetItem(0x4ea3).GetDouble(0);
                    prod.real_leverage = (long) record3.GetItem(0x4ea4).GetDouble(0);
                    prod.option_price = (long) record3.GetItem(0x4ea5).GetDouble(0);
                    prod.neeq_maker_count = record3.GetItem(0x4eb8).GetInt32(0);
                    prod.total_offerqty = (long) record3.GetItem(0x4ed3).GetDouble(0);
                    prod.total_bidqty = (long) record3.GetItem(0x4ed4).GetDouble(0);
                    prod.total_offer_turnover = (long) record3.GetItem(0x4ed5).GetDouble(0);
                    prod.total_bid_turnover = (long) record3.GetItem(0x4ed6).GetDouble(0);
                    // Products go into sort_prod_grp in the server's order; this method does not
                    // reorder them by sort_field_id.
                    item.sort_prod_grp.Add(prod);
                }
            }
            // Dispatched once with removal, whatever the value of all_data_flag.
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Reads message-level product code, type code, date, crc and min_time. Then it builds one
        /// Rsp6001_1 per record of group 0x4e4b, with market_date, minute time, price, two averages
        /// and volumes, and dispatches once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6001(IHsCommMessage msg)
        {
            Rsp6001 item = new Rsp6001();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            item.date = msg.GetItem(0x4e49).GetInt32(0);
            item.crc = msg.GetItem(0x4e2f).GetInt32(0);
            // min_time is read both here at message level and per record below, from the same
            // field ID 0x271e.
            item.min_time = msg.GetItem(0x271e).GetInt32(0);
            IGroup group = msg.GetGroup(0x4e4b);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp6001_1 trend = new Rsp6001_1();
                    IRecord record = group.GetRecord(i);
                    // Each trend record takes its date from field 230 into market_date, whereas
                    // DealRsp6007 reads its trend date from field 0x4e49.
                    trend.market_date = record.GetItem(230).GetInt32(0);
                    trend.min_time = record.GetItem(0x271e).GetInt32(0);
                    trend.hq_px = record.GetItem(0x2c).GetInt32(0);
                    trend.avg_px = (long) record.GetItem(0x31).GetDouble(0);
                    trend.wavg_px = (long) record.GetItem(50).GetDouble(0);
                    trend.business_amount = record.GetItem(0x183).GetInt64(0);
                    trend.business_balance = record.GetItem(0x2138).GetInt64(0);
                    item.trend_grp.Add(trend);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Candle response: message-level code, period, mode and all_data_flag, then candles from
        /// group 0x4e52 with OHLC, settlement, amounts and a truncated turnover_ratio. How many
        /// times the callback runs depends on all_data_flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6002(IHsCommMessage msg)
        {
            Rsp6002 item = new Rsp6002();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            item.candle_period = msg.GetItem(0x4e4c).GetInt32(0);
            item.candle_mode = msg.GetItem(0x4e5d).GetInt8(0);
            // Read as a double and cast to byte. Only the exact value 1 counts as set below, so 0
            // or 2 both lead to a single dispatch.
            item.all_data_flag = (byte) msg.GetItem(0x73).GetDouble(0);
            IGroup group = msg.GetGroup(0x4e52);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp6002_1 candle = new Rsp6002_1();
                    IRecord record = group.GetRecord(i);
                    // Candle dates use field 0x4e49 and minute times use 0x271e, the same pair
                    // that DealRsp6003 and DealRsp6006 read.
                    candle.date = record.GetItem(0x4e49).GetInt32(0);
                    candle.min_time = record.GetItem(0x271e).GetInt32(0);
                    candle.open_px = (long) record.GetItem(0x2722).GetDouble(0);
                    candle.high_px = (long) record.GetItem(0x14c).GetDouble(0);
                    candle.low_px = (long) record.GetItem(0x14d).GetDouble(0);
                    candle.close_px = (long) record.GetItem(0x27dc).GetDouble(0);
                    candle.settlement = (long) record.GetItem(0x1b).GetDouble(0);
                    candle.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    candle.business_amount = record.GetItem(0x183).GetInt64(0);
                    candle.business_balance = record.GetItem(0x2138).GetInt64(0);
                    candle.turnover_ratio = (int) record.GetItem(0x61).GetDouble(0);
                    item.candle_grp.Add(candle);
                }
            }
            // When the flag is 1, the callback is called twice with the same object: first with
            // false, which leaves the entry registered, then with true, which removes it. Trace:
            // flag 1 with key K registered gives callback(item, false), then callback(item, true),
            // and K is gone. Flag 0 gives callback(item, true) once. If K is not registered, both
            // calls return false and nothing happens.
            if (1 == item.all_data_flag)
            {
                this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, false);
            }
            // This call always runs, so after any 6002 response whose key is registered, the entry
            // is removed.
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Same parse and same two-step dispatch as DealRsp6002, producing Rsp6003 objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6003(IHsCommMessage msg)
        {
            Rsp6003 item = new Rsp6003();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            item.candle_period = msg.GetItem(0x4e4c).GetInt32(0);
            item.candle_mode = msg.GetItem(0x4e5d).GetInt8(0);
            item.all_data_flag = (byte) msg.GetItem(0x73).GetDouble(0);
            IGroup group = msg.GetGroup(0x4e52);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp6003_1 candle = new Rsp6003_1();
                    IRecord record = group.GetRecord(i);
                    candle.date = record.GetItem(0x4e49).GetInt32(0);
                    candle.min_time = record.GetItem(0x271e).GetInt32(0);
                    candle.open_px = (long) record.GetItem(0x2722).GetDouble(0);
                    candle.high_px = (long) record.GetItem(0x14c).GetDouble(0);
                    candle.low_px = (long) record.GetItem(0x14d).GetDouble(0);
                    candle.close_px = (long) record.GetItem(0x27dc).GetDouble(0);
                    candle.settlement = (long) record.GetItem(0x1b).GetDouble(0);
                    candle.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    candle.business_amount = record.GetItem(0x183).GetInt64(0);
                    candle.business_balance = record.GetItem(0x2138).GetInt64(0);
                    candle.turnover_ratio = (int) record.GetItem(0x61).GetDouble(0);
                    item.candle_grp.Add(candle);
                }
            }
            // With flag 1, the false call keeps the entry, so the true call right after can reach
            // it again.
            if (1 == item.all_data_flag)
            {
                this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, false);
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Tick response for one date and a start_min to end_min window. Ticks come from group 0x6a
        /// with business_no, time, price, amounts, count, truncated direction and amount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6004(IHsCommMessage msg)
        {
            Rsp6004 item = new Rsp6004();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            item.date = msg.GetItem(0x4e49).GetInt32(0);
            item.start_min = msg.GetItem(0x68).GetInt32(0);
            item.end_min = msg.GetItem(0x69).GetInt32(0);
            item.all_data_flag = (byte) msg.GetItem(0x73).GetDouble(0);
            // Group 0x6a is also read by DealRsp6005 and DealRsp6009, which parse their ticks from
            // it too.
            IGroup group = msg.GetGroup(0x6a);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    Rsp6004_1 tick = new Rsp6004_1();
                    tick.business_no = record.GetItem(0x6b).GetInt32(0);
                    tick.business_time = record.GetItem(0x4e2e).GetInt32(0);
                    tick.hq_px = record.GetItem(0x2c).GetInt32(0);
                    tick.business_amount = record.GetItem(0x183).GetInt64(0);
                    tick.business_balance = record.GetItem(0x2138).GetInt64(0);
                    tick.business_count = record.GetItem(0x2137).GetInt32(0);
                    tick.business_direction = (int) record.GetItem(0x6d).GetDouble(0);
                    tick.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    item.tick_grp.Add(tick);
                }
            }
            // Double dispatch when the flag is 1, as in DealRsp6002.
            if (1 == item.all_data_flag)
            {
                this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, false);
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Like DealRsp6004, but bounded by start_pos and an Int8 search_direction instead of a
        /// minute window. Ticks are parsed the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6005(IHsCommMessage msg)
        {
            Rsp6005 item = new Rsp6005();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            item.date = msg.GetItem(0x4e49).GetInt32(0);
            item.start_pos = msg.GetItem(0xc352).GetInt32(0);
            item.search_direction = msg.GetItem(0x4e4e).GetInt8(0);
            item.all_data_flag = (byte) msg.GetItem(0x73).GetDouble(0);
            IGroup group = msg.GetGroup(0x6a);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    Rsp6005_1 tick = new Rsp6005_1();
                    tick.business_no = record.GetItem(0x6b).GetInt32(0);
                    tick.business_time = record.GetItem(0x4e2e).GetInt32(0);
                    tick.hq_px = record.GetItem(0x2c).GetInt32(0);
                    tick.business_amount = record.GetItem(0x183).GetInt64(0);
                    tick.business_balance = record.GetItem(0x2138).GetInt64(0);
                    tick.business_count = record.GetItem(0x2137).GetInt32(0);
                    tick.business_direction = (int) record.GetItem(0x6d).GetDouble(0);
                    tick.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    item.tick_grp.Add(tick);
                }
            }
            // Same all_data_flag rule: a value of 1 gives a non-removing call followed by a
            // removing one.
            if (1 == item.all_data_flag)
            {
                this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, false);
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Candle parse like DealRsp6002, but turnover_ratio is not read for these candles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6006(IHsCommMessage msg)
        {
            Rsp6006 item = new Rsp6006();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            item.candle_period = msg.GetItem(0x4e4c).GetInt32(0);
            item.candle_mode = msg.GetItem(0x4e5d).GetInt8(0);
            item.all_data_flag = (byte) msg.GetItem(0x73).GetDouble(0);
            IGroup group = msg.GetGroup(0x4e52);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp6006_1 candle = new Rsp6006_1();
                    IRecord record = group.GetRecord(i);
                    candle.date = record.GetItem(0x4e49).GetInt32(0);
                    candle.min_time = record.GetItem(0x271e).GetInt32(0);
                    candle.open_px = (long) record.GetItem(0x2722).GetDouble(0);
                    candle.high_px = (long) record.GetItem(0x14c).GetDouble(0);
                    candle.low_px = (long) record.GetItem(0x14d).GetDouble(0);
                    candle.close_px = (long) record.GetItem(0x27dc).GetDouble(0);
                    candle.settlement = (long) record.GetItem(0x1b).GetDouble(0);
                    candle.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    candle.business_amount = record.GetItem(0x183).GetInt64(0);
                    candle.business_balance = record.GetItem(0x2138).GetInt64(0);
                    item.candle_grp.Add(candle);
                }
            }
            // Two-step dispatch when the flag equals 1.
            if (1 == item.all_data_flag)
            {
                this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, false);
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Trend points from group 0x4e4b with date, minute, price, wavg_px and volumes. No
        /// all_data_flag is read, so the handler always dispatches once and removes the entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6007(IHsCommMessage msg)
        {
            Rsp6007 item = new Rsp6007();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            IGroup group = msg.GetGroup(0x4e4b);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp6007_1 trend = new Rsp6007_1();
                    IRecord record = group.GetRecord(i);
                    trend.date = record.GetItem(0x4e49).GetInt32(0);
                    trend.min_time = record.GetItem(0x271e).GetInt32(0);
                    trend.hq_px = record.GetItem(0x2c).GetInt32(0);
                    trend.wavg_px = (long) record.GetItem(50).GetDouble(0);
                    trend.business_amount = record.GetItem(0x183).GetInt64(0);
                    trend.business_balance = record.GetItem(0x2138).GetInt64(0);
                    item.trend_grp.Add(trend);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Each trend record of group 0x4e4b carries OHLC, preclose and amounts, plus its own bid
        /// and offer levels from groups 0x2754 and 0x2755. These levels hold only price and total
        /// amount, with no count and no per-order group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6008(IHsCommMessage msg)
        {
            Rsp6008_1 trend;
            Rsp6008_2 bid;
            Rsp6008_3 offer;
            Rsp6008 item = new Rsp6008();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.prod_name = msg.GetItem(0x37).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            IGroup group = msg.GetGroup(0x4e4b);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IGroup group2;
                    IGroup group3;
                    IRecord record = group.GetRecord(i);
                    trend = new Rsp6008_1();
                    trend.data_timestamp = record.GetItem(0x27c2).GetInt32(0);
                    trend.open_px = (long) record.GetItem(0x2722).GetDouble(0);
                    trend.high_px = (long) record.GetItem(0x14c).GetDouble(0);
                    trend.last_px = (long) record.GetItem(0x1f).GetDouble(0);
                    trend.low_px = (long) record.GetItem(0x14d).GetDouble(0);
                    trend.preclose_px = (long) record.GetItem(0x8c).GetDouble(0);
                    trend.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    trend.business_amount = record.GetItem(0x183).GetInt64(0);
                    trend.business_balance = record.GetItem(0x2138).GetInt64(0);
                    // 0x2754 and 0x2755 are the same level group IDs that DealRsp3001 reads per
                    // product; here they are nested inside each trend record.
                    group2 = record.GetGroup(0x2754);
                    if (group2 != null)
                    {
                        for (int j = 0; j < group2.RecordCount; j++)
                        {
                            IRecord record2 = group2.GetRecord(j);
                            bid = new Rsp6008_2();
                            bid.entrust_px = (long) record2.GetItem(0x4e63).GetDouble(0);
                            bid.total_entrust_amount = record2.GetItem(0x27).GetInt64(0);
                            trend.bid_grp.Add(bid);
                        }
                    }
                    group3 = record.GetGroup(0x2755);
                    if (group3 != null)
                    {
                        for (int k = 0; k < group3.RecordCount; k++)
                        {
                            IRecord record3 = group3.GetRecord(k);
                            offer = new Rsp6008_3();
                            offer.entrust_px = (long) record3.GetItem(0x4e63).GetDouble(0);
                            offer.total_entrust_amount = record3.GetItem(0x27).GetInt64(0);
                            trend.offer_grp.Add(offer);
                        }
                    }
                    // A trend point is appended only after both of its level lists are filled.
                    item.trend_grp.Add(trend);
                }
            }
            // Single dispatch with removal; this handler does no flag handling.
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Tick response over an Int64 start_date_time to end_date_time range, with start_pos. Each
        /// tick from group 0x6a carries its own date, unlike DealRsp6004 and DealRsp6005, and has
        /// no business_no.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp6009(IHsCommMessage msg)
        {
            Rsp6009 item = new Rsp6009();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            // The range bounds are Int64 values, unlike the Int32 date and minute fields in the
            // other 6000-series handlers.
            item.start_date_time = msg.GetItem(0x4f3e).GetInt64(0);
            item.end_date_time = msg.GetItem(0x4f3f).GetInt64(0);
            item.start_pos = msg.GetItem(0xc352).GetInt32(0);
            item.all_data_flag = (byte) msg.GetItem(0x73).GetDouble(0);
            IGroup group = msg.GetGroup(0x6a);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IRecord record = group.GetRecord(i);
                    Rsp6009_1 tick = new Rsp6009_1();
                    tick.date = record.GetItem(0x4e49).GetInt32(0);
                    tick.business_time = record.GetItem(0x4e2e).GetInt32(0);
                    tick.hq_px = record.GetItem(0x2c).GetInt32(0);
                    tick.business_amount = record.GetItem(0x183).GetInt64(0);
                    tick.business_balance = record.GetItem(0x2138).GetInt64(0);
                    tick.business_count = record.GetItem(0x2137).GetInt32(0);
                    tick.business_direction = (int) record.GetItem(0x6d).GetDouble(0);
                    tick.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    item.tick_grp.Add(tick);
                }
            }
            // As in the other flag-reading 6000-series handlers, flag 1 leads to a non-removing
            // call and then a removing one.
            if (1 == item.all_data_flag)
            {
                this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, false);
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Empty handler. A 7001 response is disposed without dispatch, so a waiting entry for its
        /// key is neither called nor removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp7001(IHsCommMessage msg)
        {
        }

        /// <summary>
        /// Sorted product response for one product code and type. It reads message-level sort
        /// field, position, all_data_flag, data_count and sort_type, then full product records from
        /// group 0x4e3e, read as in DealRsp3001, into sort_prod_grp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp8001(IHsCommMessage msg)
        {
            Rsp8001 item = new Rsp8001();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            item.sort_field_id = msg.GetItem(0x4e64).GetInt32(0);
            item.sort_field_name = msg.GetItem(0x4e62).GetString(0);
            item.special_marker = (long) msg.GetItem(0x4e84).GetDouble(0);
            item.start_pos = msg.GetItem(0xc352).GetInt32(0);
            // Unlike the other handlers that read all_data_flag, this one uses GetInt8 instead of
            // a double cast to byte.
            item.all_data_flag = msg.GetItem(0x73).GetInt8(0);
            // data_count is stored as sent, but the loop below runs on group.RecordCount, so the
            // two values need not match.
            item.data_count = msg.GetItem(0x4e4f).GetInt32(0);
            item.sort_type = msg.GetItem(0x66).GetInt8(0);
            // Products come from group 0x4e3e, the same ID as in DealRsp3001, but they go into
            // sort_prod_grp instead of prod_grp.
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    IGroup group2;
                    IGroup group3;
                    IGroup group4;
                    IGroup group5;
                    IGroup group8;
                    IRecord record = group.GetRecord(i);
                    Rsp8001_1 prod = new Rsp8001_1();
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.prod_name = record.GetItem(0x37).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    prod.industry_code = record.GetItem(0x4e3f).GetString(0);
                    prod.money_type = record.GetItem(0x4e40).GetString(0);
                    prod.data_timestamp = record.GetItem(0x27c2).GetInt32(0);
                    prod.trade_mins = record.GetItem(0x4e5b).GetInt32(0);
                    prod.trade_status = record.GetItem(0x2797).GetString(0);
                    prod.preclose_px = (long) record.GetItem(0x8c).GetDouble(0);
                    prod.open_px = (long) record.GetItem(0x2722).GetDouble(0);
                    prod.last_px = (long) record.GetItem(0x1f).GetDouble(0);
                    prod.high_px = (long) record.GetItem(0x14c).GetDouble(0);
                    prod.low_px = (long) record.GetItem(0x14d).GetDouble(0);
                    prod.close_px = (long) record.GetItem(0x27dc).GetDouble(0);
                    prod.avg_px = (long) record.GetItem(0x31).GetDouble(0);
                    prod.wavg_px = (long) record.GetItem(50).GetDouble(0);
                    prod.business_count = record.GetItem(0x2137).GetInt32(0);
                    prod.business_amount = record.GetItem(0x183).GetInt64(0);
                    prod.business_balance = record.GetItem(0x2138).GetInt64(0);
                    prod.business_balance_scale = record.GetItem(0x4eb6).GetInt64(0);
                    prod.up_px = (long) record.GetItem(0x4e3c).GetDouble(0);
                    prod.down_px = (long) record.GetItem(0x4e3d).GetDouble(0);
                    prod.current_amount = record.GetItem(30).GetInt64(0);
                    prod.business_amount_in = record.GetItem(0x4e41).GetInt64(0);
                    prod.business_amount_out = record.GetItem(0x4e42).GetInt64(0);
                    prod.tot_buy_amount = record.GetItem(0x273b).GetInt64(0);
                    prod.tot_sell_amount = record.GetItem(0x273c).GetInt64(0);
                    prod.wavg_bid_px = (long) record.GetItem(0x2737).GetDouble(0);
                    prod.wavg_offer_px = (long) record.GetItem(0x2738).GetDouble(0);
                    // Bid levels with nested per-order amounts, parsed the same way as in
                    // DealRsp3001.
                    group2 = record.GetGroup(0x2754);
                    if (group2 != null)
                    {
                        for (int j = 0; j < group2.RecordCount; j++)
                        {
                            IGroup group9;
                            IRecord record2 = group2.GetRecord(j);
                            Rsp8001_2 bid = new Rsp8001_2();
                            bid.entrust_px = (long) record2.GetItem(0x4e63).GetDouble(0);
                            bid.total_entrust_amount = record2.GetItem(0x27).GetInt64(0);
                            bid.entrust_count = record2.GetItem(0x2753).GetInt32(0);
                            group9 = record2.GetGroup(0x49);
                            if (group9 != null)
                            {
                                for (int k = 0; k < group9.RecordCount; k++)
                                {
                                    IRecord record3 = group9.GetRecord(k);
                                    Rsp8001_3 bidEntrust = new Rsp8001_3();
                                    bidEntrust.entrust_amount = record3.GetItem(0x26).GetInt32(0);
                                    bid.entrust_grp.Add(bidEntrust);
                                }
                            }
                            prod.bid_grp.Add(bid);
                        }
                    }
                    // Offer levels with nested orders, into Rsp8001_4 and Rsp8001_5.
                    group3 = record.GetGroup(0x2755);
                    if (group3 != null)
                    {
                        for (int m = 0; m < group3.RecordCount; m++)
                        {
                            IGroup group10;
                            IRecord record4 = group3.GetRecord(m);
                            Rsp8001_4 offer = new Rsp8001_4();
                            offer.entrust_px = (long) record4.GetItem(0x4e63).GetDouble(0);
                            offer.total_entrust_amount = record4.GetItem(0x27).GetInt64(0);
                            offer.entrust_count = record4.GetItem(0x2753).GetInt32(0);
                            group10 = record4.GetGroup(0x49);
                            if (group10 != null)
                            {
                                for (int r = 0; r < group10.RecordCount; r++)
                                {
                                    IRecord record5 = group10.GetRecord(r);
                                    Rsp8001_5 offerEntrust = new Rsp8001_5();
                                    offerEntrust.entrust_amount = record5.GetItem(0x26).GetInt32(0);
                                    offer.entrust_grp.Add(offerEntrust);
                                }
                            }
                            prod.offer_grp.Add(offer);
                        }
                    }
                    prod.entrust_rate = (int) record.GetItem(0x63).GetDouble(0);
                    prod.entrust_diff = (long) record.GetItem(0x65).GetDouble(0);
                    prod.w52_low_px = (long) record.GetItem(0x4e43).GetDouble(0);
                    prod.w52_high_px = (long) record.GetItem(0x4e44).GetDouble(0);
                    prod.px_change = (long) record.GetItem(0x4e45).GetDouble(0);
                    prod.amplitude = (int) record.GetItem(0x2e).GetDouble(0);
                    prod.px_change_rate = (int) record.GetItem(0x4e46).GetDouble(0);
                    prod.popc_px = (long) record.GetItem(0x4e47).GetDouble(0);
                    prod.trade_section = (int) record.GetItem(0x4e5c).GetDouble(0);
                    prod.svol = record.GetItem(0x4e48).GetInt64(0);
                    prod.circulation_amount = (long) record.GetItem(110).GetDouble(0);
                    prod.total_shares = record.GetItem(0x4e5f).GetInt64(0);
                    prod.market_value = (long) record.GetItem(0x5b).GetDouble(0);
                    prod.circulation_value = (long) record.GetItem(0x6f).GetDouble(0);
                    prod.vol_ratio = (int) record.GetItem(0x22).GetDouble(0);
                    prod.turnover_ratio = (int) record.GetItem(0x61).GetDouble(0);
                    prod.amount = (long) record.GetItem(0x5f).GetDouble(0);
                    prod.prev_amount = (long) record.GetItem(0x7a).GetDouble(0);
                    prod.amount_delta = (long) record.GetItem(0x7b).GetDouble(0);
                    prod.prev_settlement = (long) record.GetItem(0x1c).GetDouble(0);
                    prod.settlement = (long) record.GetItem(0x1b).GetDouble(0);
                    prod.iopv = (long) record.GetItem(0x1d).GetDouble(0);
                    prod.debt_fund_value = (long) record.GetItem(90).GetDouble(0);
                    prod.eps = (int) record.GetItem(0x70).GetDouble(0);
                    prod.bps = (int) record.GetItem(0x5e).GetDouble(0);
                    prod.dyn_pb_rate = (int) record.GetItem(0x2d).GetDouble(0);
                    prod.pe_rate = (int) record.GetItem(0x4e60).GetDouble(0);
                    prod.fin_quarter = (int) record.GetItem(0x71).GetDouble(0);
                    prod.fin_end_date = (int) record.GetItem(0x72).GetDouble(0);
                    prod.shares_per_hand = (int) record.GetItem(0x48).GetDouble(0);
                    prod.rise_count = (int) record.GetItem(0x7c).GetDouble(0);
                    prod.fall_count = (int) record.GetItem(0x7d).GetDouble(0);
                    prod.member_count = (int) record.GetItem(0x7e).GetDouble(0);
                    // Rise and fall lists from groups 0x3f1 and 0x3f2, into Rsp8001_6 and
                    // Rsp8001_7.
                    group4 = record.GetGroup(0x3f1);
                    if (group4 != null)
                    {
                        for (int n = 0; n < group4.RecordCount; n++)
                        {
                            IRecord record6 = group4.GetRecord(n);
                            Rsp8001_6 riseProd = new Rsp8001_6();
                            riseProd.prod_code = record6.GetItem(0x30).GetString(0);
                            riseProd.prod_name = record6.GetItem(0x37).GetString(0);
                            riseProd.hq_type_code = record6.GetItem(0xa7).GetString(0);
                            riseProd.last_px = (long) record6.GetItem(0x1f).GetDouble(0);
                            riseProd.px_change_rate = (int) record6.GetItem(0x4e46).GetDouble(0);
                            prod.rise_first_grp.Add(riseProd);
                        }
                    }
                    group5 = record.GetGroup(0x3f2);
                    if (group5 != null)
                    {
                        for (int p = 0; p < group5.RecordCount; p++)
                        {
                            IRecord record7 = group5.GetRecord(p);
                            Rsp8001_7 fallProd = new Rsp8001_7();
                            fallProd.prod_code = record7.GetItem(0x30).GetString(0);
                            fallProd.prod_name = record7.GetItem(0x37).GetString(0);
                            fallProd.hq_type_code = record7.GetItem(0xa7).GetString(0);
                            fallProd.last_px = (long) record7.GetItem(0x1f).GetDouble(0);
                            fallProd.px_change_rate = (int) record7.GetItem(0x4e46).GetDouble(0);
                            prod.fall_first_grp.Add(fallProd);
                        }
                    }
                    prod.special_marker = (long) record.GetItem(0x4e84).GetDouble(0);
                    prod.underlying = record.GetItem(0x4e85).GetString(0);
                    prod.exercise_date = record.GetItem(0x4e86).GetInt32(0);
                    prod.exercise_price = (long) record.GetItem(0x4e87).GetDouble(0);
                    prod.contract_unit = record.GetItem(0x4e88).GetInt32(0);
                    prod.contract_code = record.GetItem(0x4e89).GetString(0);
                    prod.exercise_type = record.GetItem(0x4e8a).GetString(0);
                    prod.call_put = record.GetItem(0x4e8b).GetString(0);
                    prod.start_trade_date = record.GetItem(0x4e8c).GetInt32(0);
                    prod.end_trade_date = record.GetItem(0x4e8d).GetInt32(0);
                    prod.expire_date = record.GetItem(0x4e8e).GetInt32(0);
                    prod.security_status_flag = record.GetItem(0x4e8f).GetInt32(0);
                    prod.tick_size = (int) record.GetItem(0x4e90).GetDouble(0);
                    prod.trading_phase_code = record.GetItem(0x4e91).GetString(0);
                    prod.auction_price = (int) record.GetItem(0x4e92).GetDouble(0);
                    prod.matched_qty = (long) record.GetItem(0x4e93).GetDouble(0);
                    prod.min5_chgpct = (int) record.GetItem(0x2f).GetDouble(0);
                    prod.issue_date = (int) record.GetItem(0x4e98).GetDouble(0);
                    prod.ipo_price = (long) record.GetItem(0x4e99).GetDouble(0);
                    group8 = record.GetGroup(0x4e9a);
                    if (group8 != null)
                    {
                        for (int q = 0; q < group8.RecordCount; q++)
                        {
                            IRecord record8 = group8.GetRecord(q);
                            Rsp8001_8 spelling = new Rsp8001_8();
                            spelling.chi_spelling = record8.GetItem(0x4e97).GetString(0);
                            prod.chi_spelling_grp.Add(spelling);
                        }
                    }
                    prod.gamma_index = (long) record.GetItem(0x4ea2).GetDouble(0);
                    prod.delta_index = (long) record.GetItem(0x4ea3).GetDouble(0);
                    prod.real_leverage = (long) record.GetItem(0x4ea4).GetDouble(0);
                    prod.option_price = (long) record.GetItem(0x4ea5).GetDouble(0);
                    prod.neeq_maker_count = record.GetItem(0x4eb8).GetInt32(0);
                    prod.total_offerqty = (long) record.GetItem(0x4ed3).GetDouble(0);
                    prod.total_bidqty = (long) record.GetItem(0x4ed4).GetDouble(0);
                    prod.total_offer_turnover = (long) record.GetItem(0x4ed5).GetDouble(0);
                    prod.total_bid_turnover = (long) record.GetItem(0x4ed6).GetDouble(0);
                    item.sort_prod_grp.Add(prod);
                }
            }
            // Flag 1 triggers the same pair of calls as the 6000-series handlers: one
            // non-removing, then one removing.
            if (1 == item.all_data_flag)
            {
                this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, false);
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Reads message-level code and type code, then a simple list of code, name and type code
        /// from group 0x4e3e. Dispatched once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DealRsp8002(IHsCommMessage msg)
        {
            Rsp8002 item = new Rsp8002();
            item.prod_code = msg.GetItem(0x30).GetString(0);
            item.hq_type_code = msg.GetItem(0xa7).GetString(0);
            IGroup group = msg.GetGroup(0x4e3e);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    Rsp8002_1 prod = new Rsp8002_1();
                    IRecord record = group.GetRecord(i);
                    // Each record has its own prod_code and hq_type_code, separate from the
                    // message-level values read above.
                    prod.prod_code = record.GetItem(0x30).GetString(0);
                    prod.prod_name = record.GetItem(0x37).GetString(0);
                    prod.hq_type_code = record.GetItem(0xa7).GetString(0);
                    item.prod_grp.Add(prod);
                }
            }
            this.Dispatch(msg.GetHead().GetItem(7).GetString(0), item, true);
        }

        /// <summary>
        /// Calls the entry stored under key with the result and the autoremove flag, and returns
        /// whether an entry existed. With autoremove true, the entry is removed after the call
        /// returns; if the call throws, the removal is skipped and the exception goes to the catch
        /// in dealList. With false, the entry stays for later messages with the same key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool Dispatch(string key, object rsp, bool autoremove = true)
        {
            // An unregistered key returns false with no side effects. The 3000-series handlers
            // test that false to choose their fallback delegate.
            if (this.pendingCallbacks.ContainsKey(key))
            {
                // The callback also receives autoremove, so in the double-dispatch handlers it can
                // tell the first call (false) from the last one (true).
                this.pendingCallbacks[key].Invoke(rsp, autoremove);
                if (autoremove)
                {
                    RSP removed;
                    // TryRemove discards the removed value, and simply returns false if the key is
                    // already gone.
                    this.pendingCallbacks.TryRemove(key, out removed);
                }
                // True means a callback ran, even when it was the non-removing call.
                return true;
            }
            // False only tells the caller that no entry was found; the result object is not kept
            // anywhere by this method.
            return false;
        }

        /// <summary>
        /// Creates the pending-callback table before AddAction or dealList can use it, and
        /// allocates three of the public handler lists. The respon delegates start as null, so the
        /// 3000-series fallbacks are skipped until they are assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Answer()
        {
            // Created once and never replaced, so every AddAction and Dispatch on this instance
            // works on the same table.
            this.pendingCallbacks = new ConcurrentDictionary<string, RSP>();
            // Only these three lists are allocated here; the other public handler fields keep
            // their default null until set from outside.
            this.respon1002 = new List<Action<object>>();
            this.respon2001 = new List<Action<Rsp2001>>();
            this.respon2004 = new List<Action<Rsp2004>>();
        }
    }
}
