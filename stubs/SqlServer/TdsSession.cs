// Stand-in for SQL Server: one client connection speaking TDS 7.4 (the part Mono's SqlClient uses):
// PRELOGIN without encryption, LOGIN7, SQL batches, RPC (sp_executesql, p_Ins_No), transactions, attention.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>Builds a server message (tokens) in little-endian TDS order.</summary>
    class TdsOut
    {
        public readonly MemoryStream Buffer = new MemoryStream();
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS, code page 936

        public void Byte(int v) { Buffer.WriteByte((byte)v); }
        public void Bytes(byte[] v) { Buffer.Write(v, 0, v.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string v) { Byte(v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }
        public void UsVarChar(string v) { UShort(v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }

        /// <summary>a token with a USHORT length before its body</summary>
        public void Token(int viToken, Action<TdsOut> body)
        {
            TdsOut t = new TdsOut();
            body(t);
            Byte(viToken);
            UShort((int)t.Buffer.Length);
            Bytes(t.Buffer.ToArray());
        }

        public void EnvChange(int viType, string vsNew, string vsOld)
        {
            Token(0xE3, t => { t.Byte(viType); t.BVarChar(vsNew); t.BVarChar(vsOld); });
        }

        public void EnvChangeBytes(int viType, byte[] vNew, byte[] vOld)
        {
            Token(0xE3, t => { t.Byte(viType); t.Byte(vNew.Length); t.Bytes(vNew); t.Byte(vOld.Length); t.Bytes(vOld); });
        }

        /// <summary>DONE (0xFD), DONEPROC (0xFE), DONEINPROC (0xFF)</summary>
        public void Done(int viToken, int viStatus, int viCurCmd, long vlCount)
        {
            Byte(viToken); UShort(viStatus); UShort(viCurCmd); Long(vlCount);
        }

        public void Error(int viNumber, int viClass, string vsMessage)
        {
            Token(0xAA, t =>
            {
                t.Int(viNumber); t.Byte(1); t.Byte(viClass);
                t.UsVarChar(vsMessage.Length > 4000 ? vsMessage.Substring(0, 4000) : vsMessage);
                t.BVarChar("SQLSTANDIN"); t.BVarChar(""); t.Int(1);
            });
        }
    }

    /// <summary>Reads a client message (parameters, text) from its bytes.</summary>
    class TdsIn
    {
        public readonly byte[] Data;
        public int Pos;
        public TdsIn(byte[] vData) { Data = vData; }
        public bool More { get { return Pos < Data.Length; } }
        public int Byte() { return Data[Pos++]; }
        public int UShort() { int v = BitConverter.ToUInt16(Data, Pos); Pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(Data, Pos); Pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(Data, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { byte[] v = new byte[n]; Array.Copy(Data, Pos, v, 0, n); Pos += n; return v; }
        public string Unicode(int viChars) { string v = Encoding.Unicode.GetString(Data, Pos, viChars * 2); Pos += viChars * 2; return v; }
        public void SkipAllHeaders() { if (Data.Length >= 4) { int n = BitConverter.ToInt32(Data, 0); if (n >= 4 && n <= Data.Length) Pos = n; } }
    }

    class TdsSession
    {
        readonly TcpClient imClient;
        readonly NetworkStream imNet;
        public readonly object Lock = new object();
        public SqliteConnection Db;
        Catalog imCatalog;
        int iiPacketSize = 4096;
        byte ibPacketId;
        long ilTxId;
        bool ibInTx;

        public TdsSession(TcpClient vClient)
        {
            imClient = vClient;
            imClient.NoDelay = true;
            imNet = vClient.GetStream();
        }

        public void Run()
        {
            try
            {
                int liType, liStatus;
                byte[] vData;
                while (ReadMessage(out liType, out liStatus, out vData))
                {
                    lock (Lock)
                    {
                        if ((liStatus & 0x08) != 0) EndTransaction(false); // reset of a pooled connection
                        TdsOut o = new TdsOut();
                        bool lbClose = false;
                        try
                        {
                            switch (liType)
                            {
                                case 0x12: PreLogin(o); break;
                                case 0x10: lbClose = !Login(new TdsIn(vData), o); break;
                                case 0x01: Batch(new TdsIn(vData), o); break;
                                case 0x03: Rpc(new TdsIn(vData), o); break;
                                case 0x0E: TransactionManager(new TdsIn(vData), o); break;
                                case 0x06: o.Done(0xFD, 0x20, 0, 0); break;
                                default: throw new NotSupportedException("unsupported TDS message type " + liType);
                            }
                        }
                        catch (Exception ex) when (!(ex is IOException))
                        {
                            o = new TdsOut();
                            o.Error(50000, 16, ex.Message);
                            o.Done(0xFD, 0x02, 0, 0);
                            lbClose = Db == null;
                        }
                        Send(o);
                        if (lbClose) break;
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex) { Console.Error.WriteLine(ex); }
            finally
            {
                lock (Lock)
                {
                    EndTransaction(false);
                    if (Db != null) Db.Dispose();
                    imClient.Close();
                }
            }
        }

        bool ReadExact(byte[] vBuffer, int viCount)
        {
            int liRead = 0;
            while (liRead < viCount)
            {
                int n = imNet.Read(vBuffer, liRead, viCount - liRead);
                if (n <= 0) return false;
                liRead += n;
            }
            return true;
        }

        /// <summary>joins the packets of one message; only bit 0x01 of the status ends it</summary>
        bool ReadMessage(out int viType, out int viStatus, out byte[] vData)
        {
            viType = 0; viStatus = 0; vData = null;
            MemoryStream ms = new MemoryStream();
            byte[] header = new byte[8];
            bool lbFirst = true;
            while (true)
            {
                if (!ReadExact(header, 8)) return false;
                int liLength = (header[2] << 8) | header[3];
                byte[] body = new byte[Math.Max(0, liLength - 8)];
                if (!ReadExact(body, body.Length)) return false;
                if (lbFirst) { viType = header[0]; viStatus = header[1]; lbFirst = false; }
                ms.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            vData = ms.ToArray();
            return true;
        }

        void Send(TdsOut o)
        {
            byte[] vData = o.Buffer.ToArray();
            int liMax = iiPacketSize - 8, liPos = 0;
            do
            {
                int n = Math.Min(liMax, vData.Length - liPos);
                bool lbLast = liPos + n >= vData.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04; packet[1] = (byte)(lbLast ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8); packet[3] = (byte)(n + 8);
                packet[4] = 0; packet[5] = 0x33; packet[6] = ++ibPacketId; packet[7] = 0;
                Array.Copy(vData, liPos, packet, 8, n);
                imNet.Write(packet, 0, packet.Length);
                liPos += n;
            } while (liPos < vData.Length);
        }

        void PreLogin(TdsOut o)
        {
            // VERSION, ENCRYPTION (0x02: not supported, so no TLS), INSTOPT, THREADID, MARS
            int[][] options = { new[] { 0x00, 6 }, new[] { 0x01, 1 }, new[] { 0x02, 1 }, new[] { 0x03, 4 }, new[] { 0x04, 1 } };
            int liOffset = options.Length * 5 + 1;
            foreach (int[] opt in options)
            {
                o.Byte(opt[0]); o.Byte(liOffset >> 8); o.Byte(liOffset); o.Byte(0); o.Byte(opt[1]);
                liOffset += opt[1];
            }
            o.Byte(0xFF);
            o.Bytes(new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 });
            o.Byte(0x02); o.Byte(0x00); o.Int(0); o.Byte(0x00);
        }

        bool Login(TdsIn vIn, TdsOut o)
        {
            byte[] d = vIn.Data;
            int liPacketSize = BitConverter.ToInt32(d, 8);
            if (liPacketSize >= 512 && liPacketSize <= 32767) iiPacketSize = liPacketSize;
            int liDbOffset = BitConverter.ToUInt16(d, 68), liDbChars = BitConverter.ToUInt16(d, 70);
            string lsDb = Encoding.Unicode.GetString(d, liDbOffset, liDbChars * 2);
            imCatalog = Catalog.Get(lsDb, false);
            if (imCatalog == null)
            {
                o.Error(4060, 11, "Cannot open database \"" + lsDb + "\" requested by the login. The login failed.");
                o.Done(0xFD, 0x02, 0, 0);
                return false;
            }
            Db = imCatalog.Open();
            o.EnvChange(1, imCatalog.isName, "master");
            o.EnvChangeBytes(7, TdsOut.Collation, new byte[0]);
            o.Token(0xAD, t =>
            {
                t.Byte(1); t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                t.BVarChar("Microsoft SQL Server"); t.Bytes(new byte[] { 11, 0, 0x0B, 0xB8 });
            });
            o.EnvChange(4, iiPacketSize.ToString(), iiPacketSize.ToString());
            o.Done(0xFD, 0, 0, 0);
            return true;
        }

        void Batch(TdsIn vIn, TdsOut o)
        {
            vIn.SkipAllHeaders();
            string lsSql = Encoding.Unicode.GetString(vIn.Data, vIn.Pos, vIn.Data.Length - vIn.Pos);
            bool lbOk = new SqlBatch(this).Run(lsSql, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), o, 0xFD);
            o.Done(0xFD, lbOk ? 0 : 0x02, 0, 0);
        }

        class RpcParam { public string Name; public bool Output; public object Value; public TdsType Type; }

        void Rpc(TdsIn vIn, TdsOut o)
        {
            vIn.SkipAllHeaders();
            while (vIn.More)
            {
                int liNameLength = vIn.UShort();
                string lsProc = liNameLength == 0xFFFF ? "#" + vIn.UShort() : vIn.Unicode(liNameLength);
                vIn.UShort(); // option flags
                List<RpcParam> llParams = new List<RpcParam>();
                while (vIn.More && vIn.Data[vIn.Pos] != 0x80 && vIn.Data[vIn.Pos] != 0xFF)
                {
                    RpcParam p = new RpcParam();
                    p.Name = vIn.Unicode(vIn.Byte());
                    p.Output = (vIn.Byte() & 0x01) != 0;
                    p.Type = TdsType.Read(vIn);
                    p.Value = p.Type.ReadValue(vIn);
                    llParams.Add(p);
                }
                if (vIn.More) vIn.Byte(); // batch separator
                RunProc(lsProc, llParams, o);
            }
        }

        void RunProc(string vsProc, List<RpcParam> vlParams, TdsOut o)
        {
            string lsName = vsProc.Replace("[", "").Replace("]", "").ToLowerInvariant();
            if (lsName.StartsWith("dbo.")) lsName = lsName.Substring(4);
            bool lbOk = true;
            if (lsName == "#10" || lsName == "sp_executesql")
            {
                Dictionary<string, object> vValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 2; i < vlParams.Count; i++) vValues[vlParams[i].Name] = vlParams[i].Value;
                string lsSql = vlParams.Count > 0 ? vlParams[0].Value as string : null;
                if (lsSql == null) { o.Error(8144, 16, "sp_executesql expects the statement."); lbOk = false; }
                else lbOk = new SqlBatch(this).Run(lsSql, vValues, o, 0xFF);
            }
            else if (lsName == "p_ins_no")
            {
                Dictionary<string, RpcParam> vByName = new Dictionary<string, RpcParam>(StringComparer.OrdinalIgnoreCase);
                foreach (RpcParam p in vlParams) vByName[p.Name] = p;
                try
                {
                    string lsBillId = InsNo(ParamText(vByName, "@OprSign"), ParamText(vByName, "@DbSign"), ParamText(vByName, "@InsName"));
                    o.Byte(0x79); o.Int(0);
                    for (int i = 0; i < vlParams.Count; i++)
                        if (vlParams[i].Output && string.Equals(vlParams[i].Name, "@BillId", StringComparison.OrdinalIgnoreCase))
                        {
                            o.Byte(0xAC); o.UShort(i); o.BVarChar(vlParams[i].Name); o.Byte(0x01); o.Int(0); o.UShort(0);
                            TdsType.NVarChar(40).Write(o);
                            TdsType.NVarChar(40).WriteValue(o, lsBillId);
                        }
                }
                catch (Exception ex) { o.Error(50000, 16, ex.Message); lbOk = false; }
            }
            else
            {
                o.Error(2812, 16, "Could not find stored procedure '" + vsProc + "'.");
                lbOk = false;
            }
            o.Done(0xFE, lbOk ? 0 : 0x02, 0, 0);
        }

        static string ParamText(Dictionary<string, RpcParam> vByName, string vsName)
        {
            RpcParam p;
            return vByName.TryGetValue(vsName, out p) && p.Value != null ? Convert.ToString(p.Value) : "";
        }

        /// <summary>
        /// p_Ins_No: @DbSign + @OprSign + the next running number of @InsName (table ins_no), at most 20 characters.
        /// It runs in the catalog's open write transaction when another session holds one (SQLite has one writer).
        /// </summary>
        string InsNo(string vsOprSign, string vsDbSign, string vsInsName)
        {
            TdsSession owner = imCatalog.TxOwner;
            if (owner != null && owner != this)
                lock (owner.Lock)
                    if (imCatalog.TxOwner == owner)
                        lock (imCatalog.InsNoLock)
                            return InsNo(owner.Db, vsOprSign, vsDbSign, vsInsName);
            lock (imCatalog.InsNoLock)
                return InsNo(Db, vsOprSign, vsDbSign, vsInsName);
        }

        static string InsNo(SqliteConnection vDb, string vsOprSign, string vsDbSign, string vsInsName)
        {
            using (SqliteCommand cmd = vDb.CreateCommand())
            {
                cmd.CommandText = "insert or ignore into ins_no(ins_name, cur_no) values(@n, 0); " +
                    "update ins_no set cur_no = cur_no + 1 where ins_name = @n; select cur_no from ins_no where ins_name = @n;";
                cmd.Parameters.AddWithValue("@n", vsInsName);
                string lsNo = Convert.ToInt64(cmd.ExecuteScalar()).ToString("00000000");
                string lsPrefix = vsDbSign + vsOprSign;
                if (lsPrefix.Length + lsNo.Length > 20) lsPrefix = lsPrefix.Substring(0, Math.Max(0, 20 - lsNo.Length));
                return lsPrefix + lsNo;
            }
        }

        void TransactionManager(TdsIn vIn, TdsOut o)
        {
            vIn.SkipAllHeaders();
            int liRequest = vIn.UShort();
            try
            {
                if (liRequest == 5)
                {
                    if (!ibInTx)
                    {
                        Execute("begin immediate");
                        ibInTx = true;
                        imCatalog.TxOwner = this;
                        ilTxId++;
                    }
                    o.EnvChangeBytes(8, BitConverter.GetBytes(ilTxId), new byte[0]);
                }
                else if (liRequest == 7 || liRequest == 8)
                {
                    EndTransaction(liRequest == 7);
                    o.EnvChangeBytes(liRequest == 7 ? 9 : 10, new byte[0], BitConverter.GetBytes(ilTxId));
                }
                else throw new Exception("unsupported transaction request " + liRequest);
                o.Done(0xFD, 0, 0, 0);
            }
            catch (Exception ex)
            {
                o.Error(50000, 16, ex.Message);
                o.Done(0xFD, 0x02, 0, 0);
            }
        }

        void EndTransaction(bool vbCommit)
        {
            if (!ibInTx) return;
            ibInTx = false;
            if (imCatalog.TxOwner == this) imCatalog.TxOwner = null;
            try { Execute(vbCommit ? "commit" : "rollback"); }
            catch (SqliteException) { if (vbCommit) throw; }
        }

        void Execute(string vsSql)
        {
            using (SqliteCommand cmd = Db.CreateCommand())
            {
                cmd.CommandText = vsSql;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
