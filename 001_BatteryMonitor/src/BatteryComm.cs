/*
 * Reads and writes registers of one device at bus address 0xB through the I2CSDKAPI wrapper, and
 * uses these reads and writes to check and rewrite three data flash blocks. Each transfer builds
 * I2C_PACKET structures in unmanaged memory, points an I2C_TRANSFER_BLOCK at them and frees the
 * buffers afterwards. Reads send the register byte and then read back, while writes send the
 * register and data in one packet with up to nine tries. Data flash access selects a subclass
 * through register 0x77 and then reads or writes one page register. UpdateBatteryParametersInFlash
 * ties these together: it opens the bus, unseals when the status word asks for it, and runs the
 * three update routines until all report their values in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BatteryMonitor
{
    /// <summary>
    /// Battery Communication method class
    /// </summary>
    public static class BatteryComm
    {
        #region Private Definitions
        /// <summary>
        /// I2C Address of Ti CC2440
        /// </summary>
        private const byte CC_I2C_ADDR = 0xB;
        /// <summary>
        /// I2C Write
        /// </summary>
        private const byte I2C_RW_WRITE = 0x1;
        /// <summary>
        /// I2C Read
        /// </summary>
        private const byte I2C_RW_READ = 0x2;
        #endregion

        #region Public Members

        /// <summary>
        /// Initialize I2C Bus
        /// Set as master mode and set frequency
        /// </summary>
        public static bool InitI2CBus()
        {
            

            // The driver handle is opened first because the configuration calls below need it; if
            // opening fails there is nothing to release, so the method just returns false.
            if (I2CSDKAPI.I2COpenHandle())
            {

                // Both master mode and the 30000 frequency setting must succeed; the && stops at
                // the first failure, so the frequency is never set when master mode fails.
                if (I2CSDKAPI.I2CSetMasterMode() && I2CSDKAPI.I2CSetFrequency(30000))
                {
                    // The handle stays open on success, and callers pair this with CloseI2CBus.
                    return true;

                }
                else
                {
                    // Closing here means a false return never leaves a half-configured handle
                    // open, so callers only need to close after a true result.
                    I2CSDKAPI.I2CCloseHandle();
                    return false;
                }
             
            }
            else
            {
                return false;
            
            }
        }

        /// <summary>
        /// Counterpart of InitI2CBus, which leaves the handle open after a successful setup.
        /// </summary>
        public static void CloseI2CBus()
        {

            I2CSDKAPI.I2CCloseHandle();
        }

        /// <summary>
        /// Reads one byte from register byReg as a two-packet transfer: a one-byte write of the
        /// register number, then a one-byte read from the same address. Returns true only when the
        /// driver call succeeds and the result word reads 0; otherwise byOut stays 0xFF.
        /// </summary>
        public static bool I2CReadOneByte(byte byReg, out byte byOut)
        {

             I2C_TRANSFER_BLOCK transferBlock = new I2C_TRANSFER_BLOCK();
             // Packet 0 selects the register and packet 1 reads it; they are stored in this order
             // in the block passed to the driver.
             I2C_PACKET[] packet = new I2C_PACKET[2];

             byte[] arrOut = { byReg };
             byte[] arrIn = new byte[1];
             int result = 1;

             // Unmanaged copies are needed because the driver is given raw pointers; all three
             // blocks are freed at the end of the method.
             IntPtr lpOut = Marshal.AllocHGlobal(arrOut.Length); 
             IntPtr lpIn = Marshal.AllocHGlobal(arrIn.Length); 
             // Both packets point at this single word, so the one read after the transfer sees
             // whatever the driver last stored there.
             IntPtr lpiResult = Marshal.AllocHGlobal(sizeof(Int32)); 

             Marshal.Copy(arrOut, 0,//copy data from byte to IntPtr
                          lpOut, arrOut.Length);
             Marshal.Copy(arrIn, 0, 
                          lpIn, arrIn.Length);


             packet[0].pbyBuf = lpOut;
             packet[0].wLen = (ushort)arrOut.Length;
             packet[0].byRW = I2C_RW_WRITE;
             packet[0].byAddr = CC_I2C_ADDR;
             packet[0].lpiResult = lpiResult;

             packet[1].pbyBuf = lpIn;
             packet[1].wLen = (ushort)arrIn.Length;
             packet[1].byRW = I2C_RW_READ;
             packet[1].byAddr = CC_I2C_ADDR;
             packet[1].lpiResult = lpiResult;



             // Packets are laid out back to back at size-byte steps, so for two packets the block
             // is 2 * size bytes.
             Int32 size = Marshal.SizeOf(typeof(I2C_PACKET));
             IntPtr ipBufWapper = Marshal.AllocHGlobal(size * packet.Length);
             for (Int32 i = 0; i < packet.Length; i++)
             {

                 IntPtr ipByte = new IntPtr(ipBufWapper.ToInt64() + (i * size));
                 // false is passed because the target memory is freshly allocated and holds no
                 // earlier structure to release.
                 Marshal.StructureToPtr(packet[i], ipByte, false);//copy returns packed togather data

             }

          
             transferBlock.pI2CPackets = ipBufWapper;
             transferBlock.iNumPackets = packet.Length;
             // 0xFF is the value byOut keeps whenever the method returns false.
             byOut = 0xFF;
          
            // If the driver call itself fails, result keeps its initial 1 and the method reports
            // failure without reading the result word.
            if(I2CSDKAPI.I2CTransfer(ref transferBlock))
            { 
                 //check if transfer successfully
                  result = Marshal.ReadInt32(packet[0].lpiResult);//result will be set to 0 if transfer successfully 
                  if (result == 0)
                     byOut = Marshal.ReadByte(packet[1].pbyBuf);                 
                }
                 // Freed on both paths, after the received byte has been copied out of lpIn.
                 Marshal.FreeHGlobal(ipBufWapper);
                 Marshal.FreeHGlobal(lpiResult);
                 Marshal.FreeHGlobal(lpOut);
                 Marshal.FreeHGlobal(lpIn);

                      
         
             return (result == 0);//ret=0 success; ret !=0 fail
               
     
        }




        /// <summary>
        /// Same two-packet sequence as I2CReadOneByte with a two-byte read; the word comes from
        /// Marshal.ReadInt16 in native byte order, so on a little-endian host received bytes 0x72,
        /// 0x36 give 0x3672.
        /// </summary>
        public static bool I2CReadTwoBytes(byte byReg, out ushort wOut)
        {

            I2C_TRANSFER_BLOCK transferBlock = new I2C_TRANSFER_BLOCK();
            I2C_PACKET[] packet = new I2C_PACKET[2];

            byte[] arrOut = { byReg };
            byte[] arrIn = new byte[2];
            int result = 1;

            IntPtr lpOut = Marshal.AllocHGlobal(arrOut.Length);
            IntPtr lpIn = Marshal.AllocHGlobal(arrIn.Length);
            IntPtr lpiResult = Marshal.AllocHGlobal(sizeof(Int32));

            Marshal.Copy(arrOut, 0,//copy data from byte to IntPtr
                         lpOut, arrOut.Length);
            Marshal.Copy(arrIn, 0,
                         lpIn, arrIn.Length);


            packet[0].pbyBuf = lpOut;
            packet[0].wLen = (ushort)arrOut.Length;
            packet[0].byRW = I2C_RW_WRITE;
            packet[0].byAddr = CC_I2C_ADDR;
            packet[0].lpiResult = lpiResult;

            packet[1].pbyBuf = lpIn;
            packet[1].wLen = (ushort)arrIn.Length;
            packet[1].byRW = I2C_RW_READ;
            packet[1].byAddr = CC_I2C_ADDR;
            packet[1].lpiResult = lpiResult;



            Int32 size = Marshal.SizeOf(typeof(I2C_PACKET));
            IntPtr ipBufWapper = Marshal.AllocHGlobal(size * packet.Length);
            for (Int32 i = 0; i < packet.Length; i++)
            {

                IntPtr ipByte = new IntPtr(ipBufWapper.ToInt64() + (i * size));
                Marshal.StructureToPtr(packet[i], ipByte, false);//copy returns packed togather data

            }


            transferBlock.pI2CPackets = ipBufWapper;
            transferBlock.iNumPackets = packet.Length;
            // On a false return wOut is 0x00FF, not 0xFFFF.
            wOut = 0xFF;

            if (I2CSDKAPI.I2CTransfer(ref transferBlock))
            {
                //check if transfer successfully

                result = Marshal.ReadInt32(packet[0].lpiResult);//result will be set to 0 if transfer successfully

                if (result == 0)
                {
                    // The cast keeps the bit pattern, so received bytes 0x00, 0x80 give 0x8000
                    // rather than a negative number.
                    wOut = (ushort)Marshal.ReadInt16(packet[1].pbyBuf);
                }


            }
            Marshal.FreeHGlobal(ipBufWapper);
            Marshal.FreeHGlobal(lpiResult);
            Marshal.FreeHGlobal(lpOut);
            Marshal.FreeHGlobal(lpIn);



            return (result == 0);//ret=0 success; ret !=0 fail



        }

        /// <summary>
        /// Read N Bytes
        /// </summary>
        public static bool I2CReadNBytes(byte byReg, byte[] pData, byte byLen)
        {

            // Reads pData.Length bytes from register byReg into an unmanaged buffer, then copies
            // the first byLen of them into pData. byLen must not exceed pData.Length, since the
            // unmanaged buffer holds exactly pData.Length bytes. pData is left unchanged when the
            // method returns false.
            I2C_TRANSFER_BLOCK transferBlock = new I2C_TRANSFER_BLOCK();
            I2C_PACKET[] packet = new I2C_PACKET[2];

            byte[] arrOut = { byReg };
            // arrIn refers to pData itself, so the read length given to the driver is
            // pData.Length, not byLen.
            byte[] arrIn = pData;
            int result = 1;

            IntPtr lpOut = Marshal.AllocHGlobal(arrOut.Length);
            IntPtr lpIn = Marshal.AllocHGlobal(arrIn.Length);
            IntPtr lpiResult = Marshal.AllocHGlobal(sizeof(Int32));

            Marshal.Copy(arrOut, 0,
                         lpOut, arrOut.Length);
            // The current contents of pData become the starting bytes of the receive buffer.
            Marshal.Copy(arrIn, 0,
                         lpIn, arrIn.Length);


            packet[0].pbyBuf = lpOut;
            packet[0].wLen = (ushort)arrOut.Length;
            packet[0].byRW = I2C_RW_WRITE;
            packet[0].byAddr = CC_I2C_ADDR;
            packet[0].lpiResult = lpiResult;

            packet[1].pbyBuf = lpIn;
            packet[1].wLen = (ushort)arrIn.Length;
            packet[1].byRW = I2C_RW_READ;
            packet[1].byAddr = CC_I2C_ADDR;
            packet[1].lpiResult = lpiResult;



            Int32 size = Marshal.SizeOf(typeof(I2C_PACKET));
            IntPtr ipBufWapper = Marshal.AllocHGlobal(size * packet.Length);
            for (Int32 i = 0; i < packet.Length; i++)
            {

                IntPtr ipByte = new IntPtr(ipBufWapper.ToInt64() + (i * size));
                Marshal.StructureToPtr(packet[i], ipByte, false);//copy returns packed togather data

            }


            transferBlock.pI2CPackets = ipBufWapper;
            transferBlock.iNumPackets = packet.Length;

            if (I2CSDKAPI.I2CTransfer(ref transferBlock))
            {
                //check if transfer successfully
                result = Marshal.ReadInt32(packet[0].lpiResult);//result will be set to 0 if transfer successfully 
                if (result == 0)
                {
                    // Copies offsets 0 to byLen - 1; with byLen 0 nothing is copied, but success
                    // is still reported.
                    for (byte i = 0; i < byLen; i++)
                        pData[i] = Marshal.ReadByte(packet[1].pbyBuf, i);
                }

            }
            Marshal.FreeHGlobal(ipBufWapper);
            Marshal.FreeHGlobal(lpiResult);
            Marshal.FreeHGlobal(lpOut);
            Marshal.FreeHGlobal(lpIn);



            return (result == 0);//ret=0 success; ret !=0 fail



        }

        /// <summary>
        /// Writes a 16-bit value to register byReg as one three-byte packet: register number, low
        /// byte, high byte. For byReg 0x00 and wData 0x0414 the bytes sent are 0x00, 0x14, 0x04.
        /// </summary>
        public static bool I2CWriteTwoBytes(byte byReg, ushort wData)
        {
            I2C_TRANSFER_BLOCK block = new I2C_TRANSFER_BLOCK();
            I2C_PACKET packet = new I2C_PACKET();
            byte[] arrTmp = new byte[3];


            // The loop predecrements, so it runs at most nine times (Attempt 9 down to 1).
            byte Attempt = 10; //retry attempt
            int result = 1;


            arrTmp[0] = byReg;
            // Low byte first, then the high byte.
            arrTmp[1] = (byte)(wData & 0xFF); ;
            arrTmp[2] = (byte)((wData >> 8) & 0xFF); ;



            packet.wLen = (ushort)arrTmp.Length;
            IntPtr lpiResult = Marshal.AllocHGlobal(sizeof(Int32));
            IntPtr lpIntPtr = Marshal.AllocHGlobal(arrTmp.Length);




            Marshal.Copy(arrTmp, 0,
                         lpIntPtr, arrTmp.Length);

            packet.pbyBuf = lpIntPtr;
            packet.byRW = I2C_RW_WRITE;
            packet.byAddr = CC_I2C_ADDR;
            packet.lpiResult = lpiResult;


            Int32 size = Marshal.SizeOf(typeof(I2C_PACKET));
            IntPtr lpI2CTransfer = Marshal.AllocHGlobal(size);
            // Only one packet is needed, so the block is a single structure; it is built once and
            // reused by every retry.
            Marshal.StructureToPtr(packet, lpI2CTransfer, false);

            block.pI2CPackets = lpI2CTransfer;
            block.iNumPackets = 1;

            //repeat the attempt if failed
            while ((--Attempt) > 0)
            {
                // A failed driver call or a nonzero result word both lead to the 10 ms pause and
                // another try; result keeps the last value read, or 1 if no driver call succeeded.
                if (I2CSDKAPI.I2CTransfer(ref block))
                {
                    //Check Result
                    result = Marshal.ReadInt32(packet.lpiResult); //if success result=0
                    if (result == 0)
                    {

                        // Breaking here skips the pause, so a success on the first try returns
                        // without delay.
                        break;
                    }
                }
                // In the worst case, nine failures add 90 ms of sleeping before the method returns
                // false.
                Thread.Sleep(10);
            }


            Marshal.FreeHGlobal(lpI2CTransfer);
            Marshal.FreeHGlobal(lpiResult);
            Marshal.FreeHGlobal(lpIntPtr);



            return (result == 0);//success value=0
        }

        /// <summary>
        /// Write N Bytes
        /// </summary>
        /// <param name="byReg">Register Address</param>
        /// <param name="pData">Data</param>
        /// <param name="byLen">Data lenght</param>
        public static bool I2CWriteNBytes(byte byReg, byte[] pData, byte byLen)
        {
            // Writes byLen bytes of pData after the register number in one packet of byLen + 1
            // bytes, with the same nine-try retry as I2CWriteTwoBytes. pData must hold at least
            // byLen bytes; otherwise Array.Copy throws before any unmanaged memory is allocated.
            I2C_TRANSFER_BLOCK block = new I2C_TRANSFER_BLOCK();
            I2C_PACKET packet = new I2C_PACKET();
            // byLen + 1 is computed as int, so byLen 255 gives a 256-byte buffer, which still fits
            // the ushort wLen.
            byte[] arrTmp = new byte[byLen + 1];//array size (byLen+1)
            //copy(srcIndex,DesIndex)
            // ___byReg______data[0]___data[1]___data[n]___

            byte Attempt = 10; //retry attempt
            int result = 1;


            arrTmp[0] = byReg;
            Array.Copy(pData, 0, arrTmp, 1, byLen);



            packet.wLen = (ushort)arrTmp.Length;
            IntPtr lpiResult = Marshal.AllocHGlobal(sizeof(Int32));
            IntPtr lpIntPtr = Marshal.AllocHGlobal(arrTmp.Length);




            Marshal.Copy(arrTmp, 0,
                         lpIntPtr, arrTmp.Length);

            packet.pbyBuf = lpIntPtr;
            packet.byRW = I2C_RW_WRITE;
            packet.byAddr = CC_I2C_ADDR;
            packet.lpiResult = lpiResult;


            Int32 size = Marshal.SizeOf(typeof(I2C_PACKET));
            IntPtr lpI2CTransfer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(packet, lpI2CTransfer, false);

            block.pI2CPackets = lpI2CTransfer;
            block.iNumPackets = 1;

            //repeat the attempt if failed
            while ((--Attempt) > 0)
            {
                // As in I2CWriteTwoBytes, a failed call or a nonzero result word leads to another
                // try after 10 ms.
                if (I2CSDKAPI.I2CTransfer(ref block))
                {//Check Result

                    result = Marshal.ReadInt32(packet.lpiResult); //if success result=0
                    if (result == 0)
                    {

                        break;
                    }
                }
                Thread.Sleep(10);
            }



            Marshal.FreeHGlobal(lpI2CTransfer);
            Marshal.FreeHGlobal(lpiResult);
            Marshal.FreeHGlobal(lpIntPtr);



            return (result == 0);//success value=0

        }

        /// <summary>
        /// Selects a data flash subclass by writing wSubclassID to register 0x77, then reads the
        /// page from register 0x78 + page - 1. The subclass write must come first, and a failure of
        /// either step returns false. The byte count transferred is outbuf.Length; iobufsize only
        /// limits how many bytes are copied into outbuf.
        /// </summary>
        public static bool GetDataFlashParameter(ushort wSubclassID,byte page,byte[] outbuf,byte iobufsize)
        {
            // Rejects a null buffer and any page outside 1 to 8 before any bus traffic; page 0
            // would otherwise map to register 0x77.
            if (outbuf == null || page == 0 || page > 8)
                return false;

            if (I2CWriteTwoBytes(0x77, wSubclassID))
            {
                byte addr;

                // Page 1 gives 0x78 and page 8 gives 0x7F.
                addr = (byte)(0x78 + page - 1);

                if (I2CReadNBytes(addr, outbuf, iobufsize))
                {
                    return true;
                }

            }

            return false;

        }

        /// <summary>
        /// Update Flash Parameter
        /// </summary>
        public static bool UpdateFlashParameter(ushort wSubclassID, byte page, byte[] pData, byte size)
        {
            // Writes size bytes of pData to the given subclass page, then reads the page back into
            // a new size-byte array and compares byte by byte. Returns true only if the write and
            // the read-back succeed and every compared byte matches; with size 0 the compare loop
            // never runs and the result stays false.
            bool ret = false;
            // Uses the same page range as GetDataFlashParameter and is checked before the subclass
            // is selected.
            if (pData == null || page == 0 || page > 8)
                return ret;

            // GetDataFlashParameter selects the subclass again before the read-back, so the
            // verification does not depend on this selection still being in effect.
            if (I2CWriteTwoBytes(0x77, wSubclassID))
            {
                byte addr;

                addr = (byte)(0x78 + page - 1);

                if (I2CWriteNBytes(addr, pData, size))
                { 
                   //Check if write successfully
                    byte[] byTemp = new byte[size];
                    // byTemp.Length equals size, so the read-back asks for exactly as many bytes
                    // as were written.
                    byte num = (byte)byTemp.Length;
                    if (GetDataFlashParameter(wSubclassID, page, byTemp, num))
                    {
                        for (int i = 0; i < size; i++)
                        {
                            // ret is set inside the loop, so it only becomes true when at least
                            // one byte is compared; the first mismatch clears it and stops the
                            // loop.
                            ret = true;
                            if (byTemp[i] != pData[i])
                            {
                                ret = false;
                                break;
                            }
                                
                        }
                    }



                }
             
            }

            return ret;
        }


        /// <summary>
        /// Unseal Battery
        /// </summary>
        public static bool UnSealBattery()
        {
            // Sends two 16-bit keys to register 0x00, then reads the word at register 0x54.
            // Returns true when all three transfers succeed and bit 0x2000 of that word is clear.
            // The && chain stops at the first failed transfer, so the status is only read after
            // both key writes succeed.
            ushort u_SealKey1 = 0x0414; //See Commercial Charging Algorithm DataBook Chapter 6
            ushort u_SealKey2 = 0x3672;
            ushort u_status = 0xffff;

            bool ret = false;

            if (I2CWriteTwoBytes(0x00, u_SealKey1) &&
               I2CWriteTwoBytes(0x00, u_SealKey2) &&
               I2CReadTwoBytes(0x54, out u_status))
            {
                // Example: a status of 0x6000 has bit 0x2000 set and gives false, while 0x4000
                // gives true.
                ret = (u_status & 0x2000) == 0;


            }
 

            return ret;
        }

        public static bool ClearBatteryAlarms()
        {
            // Writes 0x0041 and then 0x0021 to register 0x00, in that order; returns true only if
            // both writes succeed, and the second is not sent if the first fails.
            ushort u_cmd1 = 0x0041; //See Commercial Charging Algorithm DataBook Chapter 6
            ushort u_cmd2 = 0x0021;

            bool ret = false;

            if (I2CWriteTwoBytes(0x00, u_cmd1) &&
                I2CWriteTwoBytes(0x00, u_cmd2))
            {
                ret =true;
            }


            return ret;

        }

        /// <summary>
        /// Reads page 1 of subclass 0 and checks two high-byte-first words at offsets 9–10 and
        /// 11–12 against 0x10B3 and 0x1004. If either differs, both words are replaced and the
        /// buffer is written back. Returns true when the values already matched or the write was
        /// verified; bResetFuelGauge becomes true only after a verified write.
        /// </summary>
        public static bool Update1stLevelSafetyParams(ref bool bResetFuelGauge)
        {
            bool bCompleteupdate = false;

            byte[] byD1stLevelSafety = new byte[33];
            byte num = (byte)byD1stLevelSafety.Length;


            byD1stLevelSafety[0] = 0x12;
            bResetFuelGauge = false;


            //check if flash has been programmed for diabled undervoltage level
            if (GetDataFlashParameter(0, 1, byD1stLevelSafety, num))
            {
                ushort wUndervoltageSafety = 0x0000;
                ushort wUndervoltageTimeout =0x0000;
                ushort wUndervSafetyTemp;


                // Bytes are combined high byte first, so bytes 0x10, 0xB3 give 0x10B3.
                wUndervoltageSafety = (ushort)((byD1stLevelSafety[9] << 8) | (byD1stLevelSafety[10]));
                wUndervoltageTimeout = (ushort)((byD1stLevelSafety[11] << 8) | (byD1stLevelSafety[12]));




                wUndervSafetyTemp = 0x10B3;
                bCompleteupdate = true;

                if ((wUndervoltageSafety != wUndervSafetyTemp)
                    || (wUndervoltageTimeout != 0x1004))
                {
                    // Swapping the bytes of 0x10B3 gives 0xB310, and BitConverter.GetBytes then
                    // yields 0x10, 0xB3 on a little-endian host, putting the high byte first as
                    // the read above expects.
                    wUndervoltageSafety = (ushort)((wUndervSafetyTemp >> 8) | (wUndervSafetyTemp<<8));
                    // This value is already swapped: GetBytes(0x0410) gives 0x10, 0x04 on a
                    // little-endian host, which reads back as the 0x1004 compared above.
                    wUndervoltageTimeout = 0x0410;


                    byte[] byUnderSafety = BitConverter.GetBytes(wUndervoltageSafety);
                    Array.Copy(byUnderSafety, 0, byD1stLevelSafety, 9, 2);
                    byUnderSafety = BitConverter.GetBytes(wUndervoltageTimeout);
                    Array.Copy(byUnderSafety, 0, byD1stLevelSafety, 11,2);
                    bCompleteupdate = false;
                
                }


                // Byte 0 of the page as read is treated as a count, and the write covers that byte
                // plus the count; a first byte of 0x20 gives a 33-byte write. A first byte above
                // 32 would exceed the 33-byte array and make Array.Copy in I2CWriteNBytes throw.
                num = (byte)(byD1stLevelSafety[0] + 1);


                // The page is written only when a value differed, so a page that already matches
                // causes no flash write.
                if (!bCompleteupdate)
                {
                    if (UpdateFlashParameter(0, 1, byD1stLevelSafety, num))
                    {
                        bCompleteupdate = true;
                        bResetFuelGauge = true;
                    }

                }
 



            }

            return bCompleteupdate;


        }/*END of Update1stLevelSafetyParams*/



        /// <summary>
        /// Follows the same check-and-rewrite steps on page 1 of subclass 32, for one
        /// high-byte-first word at offsets 5–6 that must equal 0x0113.
        /// </summary>
        public static bool UpdateTempChgConfigParams(ref bool bResetFuelGauge)
        {
            bool bCompleteupdate = false;

            byte[] byTempChgConfig = new byte[33];
            byte num = (byte)byTempChgConfig.Length;


            bResetFuelGauge = false;


            if (GetDataFlashParameter(32, 1, byTempChgConfig, num))
            {
                ushort wChgLowTempRateLimit = 0x0000;
                ushort wChgLowTempRateLimitTemp;


                wChgLowTempRateLimit = (ushort)((byTempChgConfig[5] << 8) | (byTempChgConfig[6]));




                wChgLowTempRateLimitTemp = 0x0113;
                bCompleteupdate = true;

                if (wChgLowTempRateLimit != wChgLowTempRateLimitTemp)
                {
                    // 0x0113 swapped is 0x1301; GetBytes gives 0x01, 0x13 on a little-endian host,
                    // so bytes 5 and 6 read back as 0x0113.
                    wChgLowTempRateLimit = (ushort)((wChgLowTempRateLimitTemp >> 8) | (wChgLowTempRateLimitTemp << 8));
             


                    byte[] byUnderSafety = BitConverter.GetBytes(wChgLowTempRateLimit);
                    Array.Copy(byUnderSafety, 0, byTempChgConfig, 5, 2);
                   
                    bCompleteupdate = false;
                
                }


                // As in Update1stLevelSafetyParams, the write length is the count in byte 0 plus
                // one.
                num = (byte)(byTempChgConfig[0] + 1);


                if (!bCompleteupdate)
                {
                    if (UpdateFlashParameter(32, 1, byTempChgConfig, num))
                    {
                        bCompleteupdate = true;
                        bResetFuelGauge = true;
                    }

                }
 



            }

            return bCompleteupdate;


        }/*END of UpdateTempChgConfigParams*/


        /// <summary>
        /// Follows the same check-and-rewrite steps on page 1 of subclass 34, for the
        /// high-byte-first word at offsets 25–26 that must equal 0x3138.
        /// </summary>
        public static bool UpdateChargeConfigParams(ref bool bResetFuelGauge)
        {
            bool bCompleteupdate = false;

            byte[] byChargeConfig = new byte[33];
            byte num = (byte)byChargeConfig.Length;


            bResetFuelGauge = false;


            if (GetDataFlashParameter(34, 1, byChargeConfig, num))
            {
                ushort wChgCellVoltageMax = 0x0000;
                ushort wChgCellVoltageMaxTemp;


                wChgCellVoltageMax = (ushort)((byChargeConfig[25] << 8) | (byChargeConfig[26]));




                wChgCellVoltageMaxTemp = 0x3138;
                bCompleteupdate = true;

                if (wChgCellVoltageMax != wChgCellVoltageMaxTemp)
                {
                    // 0x3138 swapped is 0x3831, which GetBytes stores as 0x31, 0x38 on a
                    // little-endian host.
                    wChgCellVoltageMax = (ushort)((wChgCellVoltageMaxTemp >> 8) | (wChgCellVoltageMaxTemp << 8));



                    byte[] byUnderSafety = BitConverter.GetBytes(wChgCellVoltageMax);
                    Array.Copy(byUnderSafety, 0, byChargeConfig, 25, 2);

                    bCompleteupdate = false;

                }


                num = (byte)(byChargeConfig[0] + 1);


                if (!bCompleteupdate)
                {
                    if (UpdateFlashParameter(34, 1, byChargeConfig, num))
                    {
                        bCompleteupdate = true;
                        bResetFuelGauge = true;
                    }

                }




            }

            return bCompleteupdate;


        }/*END of  UpdateChargeConfigParams*/


        /// <summary>
        /// Opens the bus and makes at most four passes to get all three flash blocks in place,
        /// pausing 500 ms between passes. Each pass reads the word at register 0x54: a set 0x2000
        /// bit leads to UnSealBattery, while a clear bit counts as already unsealed. On every
        /// unsealed pass all three update routines run in a fixed order, including any that
        /// succeeded on an earlier pass.
        /// </summary>
        public static void UpdateBatteryParametersInFlash()
        {
            bool b_unseal = false;
            bool b_1stsafetycompleted=true;
            bool b_tmpchgconfigcompleted=true;
            bool b_chgconfigcompleted=true;
            bool bReset=false;
            bool bresult =false;
            ushort data;

            int  iAttempt = 0;


            if (BatteryComm.InitI2CBus())
            {

                // iAttempt is incremented before the compare, so values 1 to 4 run a pass and 5
                // stops the loop.
                while (!bresult && (++iAttempt) < 5)
                {

                    // If this read fails, b_unseal keeps its value from the previous pass, which
                    // is false on the first pass.
                    if (I2CReadTwoBytes(0x54,out data))
                    {
                        if ((data & 0x2000) != 0)
                        {

                            b_unseal = UnSealBattery();
                        
                        }
                        else
                        {
                            b_unseal = true;
                        }
                    }/*end of First I2C read*/


                    if (b_unseal)
                    {
                        b_1stsafetycompleted = Update1stLevelSafetyParams(ref bReset);
                        b_tmpchgconfigcompleted=UpdateTempChgConfigParams(ref bReset);
                        b_chgconfigcompleted=UpdateChargeConfigParams(ref bReset);
                    
                    }else{
                        
                        // A pass that stays sealed still uses up one of the four attempts.
                        Thread.Sleep(500);
                        continue;

                    
                    }

                    // A pass counts as a success only if all three routines returned true during
                    // that same pass.
                    bresult = (b_1stsafetycompleted && b_tmpchgconfigcompleted && b_chgconfigcompleted);

                    if (bresult)
                        break;

                    Thread.Sleep(500);



                }



            }/*End of I2C init*/
      



        }

       
 
 
 
        #endregion
    }
    /// <summary>
    /// I2C Ioctl commands
    /// </summary>

    public static class I2CIoctlCommand
    {
        /// <summary>
        /// I2C Ioctl: Set Master Mode
        /// </summary>
        public const uint I2C_IOCTL_SET_MASTER_MODE = 0x002A2EE4;
        /// <summary>
        /// I2C Ioctl Set frequency
        /// </summary>
        public const uint I2C_IOCTL_SET_FREQUENCY = 0x002A2EF8; 
        /// <summary>
        /// I2C Ioctl I2C Transfer
        /// </summary>
        public const uint I2C_IOCTL_TRANSFER = 0x002A2F04;

    }

   /// <summary>
   /// Its values equal I2C_RW_WRITE and I2C_RW_READ; the transfer methods set byRW from those
   /// constants rather than from this enum.
   /// </summary>
   [Flags]
    public enum I2C_Mode : byte
    { 
       Write=0x1,
       Read=0x2

    }
    /// <summary>
    /// Marshal.StructureToPtr copies this structure to unmanaged memory for the driver, so the
    /// field order and types set the unmanaged layout.
    /// </summary>
    public struct I2C_PACKET
    {
        /// <summary>
        /// Every packet built in BatteryComm sets this to CC_I2C_ADDR.
        /// </summary>
        public byte byAddr;
        public byte byRW;
        /// <summary>
        /// An unmanaged buffer of wLen bytes: the data to send for a write, or the receive space
        /// for a read.
        /// </summary>
        public IntPtr pbyBuf;
        public UInt16 wLen;
        /// <summary>
        /// Points to the Int32 the methods read after the transfer; in a two-packet transfer both
        /// packets share the same pointer.
        /// </summary>
        public IntPtr lpiResult;
    }
    /// <summary>
    /// Passed by ref to I2CSDKAPI.I2CTransfer; pI2CPackets points at iNumPackets packets stored
    /// back to back.
    /// </summary>
    public struct I2C_TRANSFER_BLOCK
    {
        public IntPtr pI2CPackets;
        public Int32 iNumPackets;
    }
}
