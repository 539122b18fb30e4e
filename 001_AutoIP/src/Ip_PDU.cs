/*
 * Wraps a fixed-size byte buffer holding an IPv4 address, netmask and gateway; getters copy each
 * field out into a new array and setters copy it in at a fixed offset. The mode passed to the
 * constructor fixes the layout. The short form is 12 bytes of address, mask and gateway. The long
 * form is 29 bytes, adding a flag byte at offset 12 and a 16-byte field at offset 13. Payload
 * rebuilds the frame by concatenating the getters, so it yields the buffer's bytes in order.
 */
using System;
using System.Linq;

namespace AutoIP
{
    class Ip_PDU
    {
        private const int SENDIP_LEN = 29;
        private const int SETIP_LEN = 12;
        /* 帧长度/字节偏移 */
        private const int IP_OFF = 0;
        private const int MASK_OFF = 4;
        private const int GATEWAY_OFF = 8;
        private const int FLAG_OFF = 12;
        private const int LS_OFF = 13;

        private Boolean setIP;

        private byte[] vArray;
        public Ip_PDU(Boolean setIP)
        {
            this.setIP = setIP;
            // The short form is three 4-byte fields (12 bytes); the long form adds 1 flag byte and
            // 16 bytes, giving 29.
            var len = setIP ? SETIP_LEN : SENDIP_LEN;
            vArray = new byte[len];
        }

        public Ip_PDU(Boolean setIP, byte[] payload) : this(setIP)
        {
            // Copies exactly the frame length, so payload must hold at least 12 or 29 bytes or
            // Array.Copy throws; extra bytes are ignored.
            Array.Copy(payload, 0, vArray, 0, vArray.Length);
        }

        public byte[] IP
        {
            get
            {
                byte[] IP = new byte[4];
                Array.Copy(vArray, IP_OFF, IP, 0, 4);
                return IP;
            }
            set
            {
                // The value must hold at least 4 bytes, and only its first 4 are stored; the
                // Netmask and Gateway setters follow the same rule.
                Array.Copy(value, 0, vArray, IP_OFF, 4);
            }
        }

        public byte[] Netmask
        {
            get
            {
                byte[] Netmask = new byte[4];
                Array.Copy(vArray, MASK_OFF, Netmask, 0, 4);
                return Netmask;
            }
            set
            {
                Array.Copy(value, 0, vArray, MASK_OFF, 4);
            }
        }

        public byte[] Gateway
        {
            get
            {
                byte[] Gateway = new byte[4];
                Array.Copy(vArray, GATEWAY_OFF, Gateway, 0, 4);
                return Gateway;
            }
            set
            {
                Array.Copy(value, 0, vArray, GATEWAY_OFF, 4);
            }
        }

        public byte Flag
        {
            get
            {
                if (setIP)
                {
                    // In the short form a read yields 0 rather than indexing past the 12-byte
                    // buffer.
                    return 0x00;
                }
                return vArray[FLAG_OFF];
            }
            set
            {
                // The short form has no flag byte.
                if (setIP)
                {
                    return;
                }
                vArray[FLAG_OFF] = value;
            }
        }

        public byte[] Ls_no
        {
            get
            {
                if (setIP)
                {
                    return null;
                }
                byte[] ls_no = new byte[16];
                Array.Copy(vArray, LS_OFF, ls_no, 0, 16);
                return ls_no;
            }
            set
            {
                // Values longer than 16 bytes are dropped silently. Shorter ones overwrite only
                // the leading bytes: a 10-byte value fills offsets 13–22 and leaves 23–28
                // unchanged.
                if (setIP || value.Length > 16)
                {
                    return;
                }
                Array.Copy(value, 0, vArray, LS_OFF, value.Length);
            }
        }
        #region
        /// <summary>
        /// 数据链路层的载荷
        /// </summary>
        public byte[] Payload
        {
            get
            {
                // The short form yields 4+4+4 = 12 bytes; the long form appends Flag and Ls_no for
                // 12+1+16 = 29, matching the buffer length.
                var result = IP.Concat(Netmask).Concat(Gateway);
                if (!setIP)
                {
                    result = result.Concat(new byte[] { Flag }).Concat(Ls_no);
                }
                return result.ToArray();
            }
        }
        #endregion
    }
}
