/*
 * Turns the key/value row text that clients send into typed dsServer tables, builds a WCF proxy
 * for the dog server, and writes replies back in the same row text. PraseLogInfo and PraseRegInfo
 * both pass their input to PraseKeyInfo, which cuts it at each "</Row>" and uses PraseKeyValue to
 * read the tag contents. They then look up fixed key names through GetKeyInfo, which removes each
 * row it matches. GenInfo does the reverse, writing PraseInfo rows as consecutive <Row> elements
 * that PraseKeyInfo can read back. GetDogServer uses GetExceptionMessage to report only the
 * innermost exception text.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using XSDClient.XSDServer;

namespace XSDClient
{
    /// <summary> 
    /// XSD注册信息解析与加密封装
    /// 包括解析客户端传来的登录信息和注册信息（服务端专用）
    /// 包括创建服务端连接（客户端专用）
    /// 包括格式化服务端返回信息（服务端专用）
    /// </summary>
    public class DogClient
    {
        /// <summary>
        /// 通讯通道。 
        /// </summary>
        /// <param name="vsServerName">通讯目标名</param>
        /// <param name="viTimeOut">通讯延迟时间</param>
        public static DogServerClient GetDogServer(string vsServerName, int viTimeOut)
        {
            try
            {
                //添加WSHttpBinding绑定的服务端点
                //获取服务端点地址
                EndpointAddress lEndpoint = new EndpointAddress("http://" + vsServerName + ":8123/XSDServer/DogServer");
                
                //获取WSHttpBinding对象
                WSHttpBinding lWSHttpBinding = new WSHttpBinding();
                // With security mode None, messages travel over plain HTTP with neither message
                // nor transport security applied.
                lWSHttpBinding.Security.Mode = SecurityMode.None;

                // Zero or a negative value keeps the binding's default receive and send timeouts.
                if (viTimeOut > 0)
                {
                    // The TimeSpan(long) constructor counts 100-nanosecond ticks, so viTimeOut is
                    // read as ticks: 10000000 gives one second and 5000 gives half a millisecond.
                    lWSHttpBinding.ReceiveTimeout = new TimeSpan(viTimeOut);
                    lWSHttpBinding.SendTimeout = new TimeSpan(viTimeOut);
                }

                // The proxy is returned unopened; WCF opens the channel on the first call, and the
                // caller owns closing or aborting it.
                DogServerClient _lServer = new DogServerClient(lWSHttpBinding, lEndpoint);
                return _lServer;

            }
            catch (Exception e)
            {
                throw new Exception(GetExceptionMessage(e));
            }
        }

        /// <summary> 获取最里层的错误信息
        /// </summary>
        /// <param name="vErr"> 错误对象
        /// </param>
        private static string GetExceptionMessage(System.Exception vErr)
        {
            // Recurses down the InnerException chain and returns the deepest message: for A
            // wrapping B wrapping C, only C's Message comes back.
            if (vErr.InnerException == null)
                return vErr.Message;
            else
                return GetExceptionMessage(vErr.InnerException);
        }

        /// <summary>解析客户端登录信息
        /// </summary>
        /// <param name="vsLogInfo">客户端登录信息，字符串格式，保存为XML格式保存，例如：
        /// <Infomation>
        ///   <Row>
        ///     <KeyName>AppHandle</KeyName> 
        ///     <KeyValue>1626ac</KeyValue> 
        ///     <KeyCode />
        ///   </Row> 
        ///   <Row>
        ///     <KeyName>IpAddress</KeyName> 
        ///     <KeyValue>127.0.0.1</KeyValue> 
        ///     <KeyCode />
        ///   </Row> 
        ///   <Row>
        ///     <KeyName>ComputerName</KeyName> 
        ///     <KeyValue>计算机名</KeyValue> 
        ///     <KeyCode />
        ///   </Row>
        ///   <Row>
        ///     <KeyName>SoftTypeName</KeyName> 
        ///     <KeyValue>软件类型名称</KeyValue>
        ///     <KeyCode />
        ///   </Row>
        ///   <Row>
        ///     <KeyName>SoftTypeId</KeyName> 
        ///     <KeyValue>XSD</KeyValue> 
        ///     <KeyCode />
        ///   </Row>
        ///   <Row>
        ///     <KeyName>DatabaseName</KeyName> 
        ///     <KeyValue>jj9a</KeyValue> 
        ///     <KeyCode />
        ///   </Row> 
        ///   <Row>
        ///     <KeyName>SoftVersion</KeyName> 
        ///     <KeyValue>2.94</KeyValue> 
        ///     <KeyCode />
        ///   </Row>
        ///   <Row>
        ///     <KeyName>BuildVersion</KeyName> 
        ///     <KeyValue>1001</KeyValue> 
        ///     <KeyCode />
        ///   </Row>
        /// </Infomation>
        /// </param>
        public XSDServer.dsServer PraseLogInfo(string vsLogInfo)
        {
            // Any exception from parsing or from filling the row is rethrown with a fixed prefix
            // plus the inner message text only.
            try
            {
                XSDServer.dsServer _dsRet = new XSDServer.dsServer();

                string _sKeyValue = "";
                string _sKeyCode = "";
                string _sKeyName = "";

                dsClient.PraseInfoDataTable _tLogInfo = new dsClient.PraseInfoDataTable();
                // Copies the rows parsed by PraseKeyInfo into a local table that GetKeyInfo
                // filters and consumes one match at a time.
                _tLogInfo.Merge(PraseKeyInfo(vsLogInfo));

                // Each of the eight columns below is set, to an empty string when its key is
                // absent, so none of them is left unassigned in the added row.
                XSDServer.dsServer.LogInfoRow _rLogInfo = _dsRet.LogInfo.NewLogInfoRow();

                _sKeyName = "ComputerName";
                // On a miss GetKeyInfo leaves the ref strings as they were, so each block clears
                // them; without the reset a missing key would inherit the value read for the key
                // before it.
                if (GetKeyInfo(ref _tLogInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                // The row is indexed by the same string used for the lookup, so each client
                // KeyName must match a LogInfo column of that exact name.
                _rLogInfo[_sKeyName] = _sKeyValue;

                _sKeyName = "IpAddress";
                if (GetKeyInfo(ref _tLogInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rLogInfo[_sKeyName] = _sKeyValue;

                _sKeyName = "AppHandle";
                if (GetKeyInfo(ref _tLogInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rLogInfo[_sKeyName] = _sKeyValue;
                _sKeyName = "SoftTypeId";
                if (GetKeyInfo(ref _tLogInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rLogInfo[_sKeyName] = _sKeyValue;
                _sKeyName = "SoftTypeName";
                if (GetKeyInfo(ref _tLogInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rLogInfo[_sKeyName] = _sKeyValue;
                _sKeyName = "DatabaseName";
                if (GetKeyInfo(ref _tLogInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rLogInfo[_sKeyName] = _sKeyValue;
                _sKeyName = "SoftVersion";
                if (GetKeyInfo(ref _tLogInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rLogInfo[_sKeyName] = _sKeyValue;
                _sKeyName = "BuildVersion";
                if (GetKeyInfo(ref _tLogInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rLogInfo[_sKeyName] = _sKeyValue;

                // The row is added only after all eight columns are filled, giving one LogInfo row
                // per call.
                _dsRet.LogInfo.AddLogInfoRow(_rLogInfo);

                return _dsRet;
            }
            catch (Exception e)
            {
                // Only e.Message is kept, so a failure inside PraseKeyInfo shows as this prefix,
                // then PraseKeyInfo's own prefix, its inner message and the unparsed text.
                throw new Exception("解析登录信息失败！" + e.Message);
            }
        }

        /// <summary> 解析客户端传来的注册信息。
        /// register information,XML schema is "RegInfo". 
        /// </summary>
        /// <param name="vsRegInfo">
        /// 传入客户端的注册信息。<RegInfo>
        // <row>
        //  <KeyName>CompanyName</KeyName> 
        //  <KeyValue>0000000000000</KeyValue> 
        //  <KeyCode />
        // </row>
        // <row>
        //  <KeyName>ClientNum</KeyName> 
        //  <KeyValue>2</KeyValue> 
        //  <KeyCode />
        // </row>
        // <row>
        // <KeyName>YxqStart</KeyName> 
        //  <KeyValue>2006-01-26 00:00:00</KeyValue> 
        //  <KeyCode />
        // </row>
        // <row>
        //  <KeyName>YxqDays</KeyName> 
        //  <KeyValue>1001</KeyValue> 
        //  <KeyCode />
        // </row>
        // <row>
        //  <KeyName>YxqSn</KeyName> 
        //  <KeyValue>1001002006012600001001</KeyValue> 
        //  <KeyCode />
        // </row>
        // <row>
        //  <KeyName>SoftTypeId</KeyName> 
        //  <KeyValue>XSD</KeyValue> 
        ///  <KeyCode />
        // </row>
        // <row>
        //  <KeyName>SoftVersion</KeyName> 
        //  <KeyValue>2.94</KeyValue> 
        //  <KeyCode />
        // </row>
        //</RegInfo>。
        /// </param>
        /// <returns> Prased client register info 
        /// <RegInfo>
        // <Row>
        //  <CompanyName>公司全称</CompanyName> 
        //  <ClientNum>2</ClientNum> 
        //  <YxqStart>2006-01-26 00:00:00</YxqStart> 
        //  <YxqDays>1001</YxqDays> 
        //  <YxqSn></YxqSn> 
        //  <SoftType>XSD</SoftType> 
        //  <SoftVersion>2.94</SoftVersion>
        // </Row>
        //</RegInfo>
        // </returns>
        public XSDServer.dsServer PraseRegInfo(string vsRegInfo)
        {
            // Uses the same lookup-and-reset pattern as PraseLogInfo for seven registration keys,
            // then also keeps the raw input and the leftover detail rows.
            try
            {
                XSDServer.dsServer _dsRet = new XSDServer.dsServer();

                string _sKeyValue = "";
                string _sKeyCode = "";
                string _sKeyName = "";

                dsClient.PraseInfoDataTable _tRegInfo = new dsClient.PraseInfoDataTable();
                _tRegInfo.Merge(PraseKeyInfo(vsRegInfo));
                XSDServer.dsServer.RegInfoRow _rRegInfo = _dsRet.RegInfo.NewRegInfoRow();

                _sKeyName = "CompanyName";
                // As in PraseLogInfo, a miss leaves the ref strings unchanged, so they are cleared
                // to keep the previous key's value out of this column.
                if (GetKeyInfo(ref _tRegInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rRegInfo[_sKeyName] = _sKeyValue;

                _sKeyName = "ClientNum";
                if (GetKeyInfo(ref _tRegInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rRegInfo[_sKeyName] = _sKeyValue;

                _sKeyName = "YxqStart";
                if (GetKeyInfo(ref _tRegInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rRegInfo[_sKeyName] = _sKeyValue;

                _sKeyName = "YxqDays";
                if (GetKeyInfo(ref _tRegInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rRegInfo[_sKeyName] = _sKeyValue;

                _sKeyName = "YxqSn";
                if (GetKeyInfo(ref _tRegInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rRegInfo[_sKeyName] = _sKeyValue;

                _sKeyName = "SoftTypeId";
                if (GetKeyInfo(ref _tRegInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rRegInfo[_sKeyName] = _sKeyValue;

                _sKeyName = "SoftVersion";
                if (GetKeyInfo(ref _tRegInfo, _sKeyName, ref _sKeyValue, ref _sKeyCode) == false)
                {
                    _sKeyCode = "";
                    _sKeyValue = "";
                }
                _rRegInfo[_sKeyName] = _sKeyValue;

                // The raw input string is stored next to its parsed columns, so the dataset
                // carries both forms.
                _rRegInfo.RegValue = vsRegInfo;
                // GetKeyInfo has deleted each row it matched above, so RegInfoDetail receives the
                // remaining rows, such as keys other than the seven looked up.
                _dsRet.RegInfoDetail.Merge(_tRegInfo);
                _dsRet.RegInfo.AddRegInfoRow(_rRegInfo);

                return _dsRet;
            }
            catch (Exception e)
            {
                throw new Exception("解析注册信息失败！" + e.Message);
            }
        }

        /// <summary> 从服务端返回信息提取键值对应的参数值。
        /// </summary>
        /// <param name="vTable">
        /// 传入服务端返回的信息
        /// </param>
        /// <param name="vsKeyName">
        /// 请求的键值名
        /// </param>
        /// <param name="vsKeyValue">
        /// 请求的键值内容
        /// </param>
        /// <param name="vsKeyCode">
        /// 请求的键值代码
        /// </param>
        /// <returns>
        /// <para>成功，返回true</para>
        /// <para>失败，返回false，vsKeyValue,vsKeyCode的内容保持不变</para>
        /// </returns>
        private bool GetKeyInfo(ref dsClient.PraseInfoDataTable vTable, string vsKeyName, ref string vsKeyValue, ref string vsKeyCode)
        {
            // Setting RowFilter replaces any earlier filter, so each call sees only the remaining
            // rows whose KeyName equals vsKeyName; the filter stays applied after return.
            vTable.DefaultView.RowFilter = "KeyName = '" + vsKeyName + "' ";

            // With no match, the method returns false without touching vsKeyValue or vsKeyCode;
            // callers reset them themselves.
            if (vTable.DefaultView.Count > 0)
            {
                // ToString turns a DBNull KeyValue or KeyCode into an empty string.
                vsKeyValue = vTable.DefaultView[0]["KeyValue"].ToString();
                vsKeyCode = vTable.DefaultView[0]["KeyCode"].ToString();
                // Only the first match is consumed: if SoftVersion appears twice, one lookup takes
                // and deletes the first row, and a second lookup would return the other.
                vTable.DefaultView.Delete(0);

                return true;
            }
            else
                return false;
        }

        /// <summary> 解析键值对
        /// </summary>
        /// <param name="vsInfo">
        /// 解析前的键值对(例如<Row><KeyName>KeyValue</KeyName><KeyValue>KeyValue</KeyValue><KeyCode>KeyCode</KeyCode></Row>)
        /// <Infomation>
        ///   <Row>
        ///     <KeyName>AppHandle</KeyName> 
        ///     <KeyValue>1626ac</KeyValue> 
        ///     <KeyCode />
        ///   </Row> 
        ///   <Row>
        ///     <KeyName>IpAddress</KeyName> 
        ///     <KeyValue>127.0.0.1</KeyValue> 
        ///     <KeyCode />
        ///   </Row> 
        /// </Infomation>
        /// 
        /// </param>
        private dsClient.PraseInfoDataTable PraseKeyInfo(string vsInfo)
        {
            try
            {
                dsClient.PraseInfoDataTable _tRet = new dsClient.PraseInfoDataTable();

                // Each slice skips the first five characters of the remaining text, the length of
                // "<Row>". Because PraseKeyValue searches by tag, wrapper text or whitespace left
                // before a row's tags does not change the result as long as the tags are not cut.
                int Begin = 5;  // 去掉"<Row>"的长度

                // Without any "</Row>", End is -1 and an empty table is returned; the loop also
                // stops if "</Row>" sits at index 0.
                int End = vsInfo.IndexOf("</Row>");

                string _sTemp;

                while (End > 0)
                {
                    // For
                    // "<Row><KeyName>A</KeyName><KeyValue>1</KeyValue><KeyCode></KeyCode></Row>",
                    // End is 66, so the slice is the 61 characters from index 5 holding the three
                    // tag pairs.
                    _sTemp = vsInfo.Substring(Begin, End - Begin);
                    dsClient.PraseInfoRow _rRet = _tRet.NewPraseInfoRow();

                    // Each row must contain all three opening tags; PraseKeyValue throws when one
                    // is absent, and the catch below ends the whole parse.
                    _rRet.KeyName = PraseKeyValue(_sTemp, "KeyName");
                    _rRet.KeyValue = PraseKeyValue(_sTemp, "KeyValue");
                    _rRet.KeyCode = PraseKeyValue(_sTemp, "KeyCode");

                    _tRet.AddPraseInfoRow(_rRet);

                    // Drops everything through this six-character "</Row>": in the example above
                    // Substring(72) leaves an empty string, End becomes -1 and the loop ends.
                    vsInfo = vsInfo.Substring(End + 6);//去掉"</Row>"的长度
                    End = vsInfo.IndexOf("</Row>");
                }
                return _tRet;
            }
            catch (Exception e)
            {
                // vsInfo has been cut down as rows were consumed, so the appended text starts at
                // the row where parsing stopped.
                throw new Exception("解析键值出错！" + e.Message + vsInfo);
            }
        }

        /// <summary> 对格式化的信息进行解析，提取键值名对应的值
        /// </summary>
        /// <param name="vsInfo">格式化的信息</param>
        /// <param name="vsKeyName">键值名</param>
        /// <returns>如果找到对应的键值名，则返回对应的值，如果找不到，则抛出异常</returns>
        private string PraseKeyValue(string vsInfo, string vsKeyName)
        {
            string _sRet = "";
            string _sTemp = "<" + vsKeyName + ">";
            // Matching is by exact text: tag names are case-sensitive, and an opening tag carrying
            // attributes or written self-closing, such as "<KeyCode />", is not found.
            int Index = vsInfo.IndexOf(_sTemp);

            if (Index < 0)
                throw new Exception("没有找到〖" + vsKeyName + "〗的内容");

            // Takes the first opening tag and then the first closing tag after it: for
            // "<KeyValue>1</KeyValue>" the text after the tag is "1</KeyValue>" and the result is
            // "1".
            _sRet = vsInfo.Substring(Index + _sTemp.Length);
            // A missing closing tag leaves Index at -1, so the Substring below throws
            // ArgumentOutOfRangeException, which PraseKeyInfo rewraps.
            Index = _sRet.IndexOf("</" + vsKeyName + ">");
            // The content is returned raw; XML entities such as &amp; are not decoded.
            return _sRet.Substring(0, Index);
        }

        /// <summary> Generate client information before returning to the client. 
        /// </summary>
        /// <param name="vsErrNum"> error number.
        /// </param>
        /// <param name="vsErrText"> error information.
        /// </param>
        /// <param name="vsLogSn"> login serial No.
        /// </param>
        /// <param name="vsRegSn"> register serial No.
        /// </param>
        /// <param name="vsCzjy"> Recommend operation.
        /// </param>
        /// <returns> Client information
        /// </returns>
        public string GenInfo(string vsErrNum, string vsErrText, string vsLogSn, string vsRegSn, string vsCzjy)
        {
            // Builds four rows in fixed order: error text with vsErrNum as its code, login serial,
            // registration serial and suggested operation, the last three with empty codes.
            dsClient.PraseInfoDataTable _tInfo = new dsClient.PraseInfoDataTable();
            
            dsClient.PraseInfoRow _rInfo = _tInfo.NewPraseInfoRow();
            _rInfo.KeyName = "错误信息";
            _rInfo.KeyValue = vsErrText;
            _rInfo.KeyCode = vsErrNum;
            _tInfo.AddPraseInfoRow(_rInfo);

            
            _rInfo = _tInfo.NewPraseInfoRow();
            _rInfo.KeyName = "登录序列号";
            _rInfo.KeyValue = vsLogSn;
            _rInfo.KeyCode = "";
            _tInfo.AddPraseInfoRow(_rInfo);

            _rInfo = _tInfo.NewPraseInfoRow();
            _rInfo.KeyName = "注册序列号";
            _rInfo.KeyValue = vsRegSn;
            _rInfo.KeyCode = "";
            _tInfo.AddPraseInfoRow(_rInfo);

            _rInfo = _tInfo.NewPraseInfoRow();
            _rInfo.KeyName = "操作建议";
            _rInfo.KeyValue = vsCzjy;
            _rInfo.KeyCode = "";
            _tInfo.AddPraseInfoRow(_rInfo);

            // Delegates to the table overload, so both overloads emit the same row format.
            return GenInfo(_tInfo);
        }

        /// <summary>
        /// 格式化客户端信息，以符合客户端的解析的格式。
        /// </summary>
        /// <param name="vInfo">返回的信息</param>
        /// <returns>格式化后的信息</returns>
        public string GenInfo(dsClient.PraseInfoDataTable vInfo)
        {
            string _sRet = "";
            string _sKeyName;
            string _sKeyValue;
            string _sKeyCode;

            // Rows are concatenated in table order with no wrapper element or whitespace, so the
            // output can go straight back into PraseKeyInfo, whose five-character skip then lands
            // exactly on each "<Row>".
            foreach (dsClient.PraseInfoRow _r in vInfo.Rows)
            {
                // Null columns become empty elements such as <KeyCode></KeyCode>, which
                // PraseKeyValue reads back as an empty string.
                if (_r.IsKeyCodeNull())
                    _sKeyCode = "";
                else
                    _sKeyCode = _r.KeyCode;

                if (_r.IsKeyNameNull())
                    _sKeyName = "";
                else
                    _sKeyName = _r.KeyName;
                
                if (_r.IsKeyValueNull())
                    _sKeyValue = "";
                else
                    _sKeyValue = _r.KeyValue;

                // Values are inserted verbatim, mirroring PraseKeyValue, which does no entity
                // decoding on the way back.
                _sRet += "<Row>";
                _sRet += "<KeyName>" + _sKeyName + "</KeyName>";
                _sRet += "<KeyValue>" + _sKeyValue + "</KeyValue>";
                _sRet += "<KeyCode>" + _sKeyCode + "</KeyCode>";
                _sRet += "</Row>";
            }
            // An empty table yields an empty string.
            return _sRet;
        }
    }
}
