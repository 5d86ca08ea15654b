/*
 * Parses one Intel HEX line read from a StreamReader into its byte count, 16-bit address, record
 * type and data bytes. Fields are fixed-width hex pairs after a leading colon, and they are read
 * by position. The raw line is kept and returned by ToString.
 */
using System;
using System.IO;
using System.Globalization;

namespace SelriNia.Podium
{
    public class IntelHex32Record
    {
        private string m_record;
        private int m_length;
        private int m_address;
        private RecordType m_type;
        private byte[] m_data;

        /// <summary>
        /// With a null stream every field keeps its default: length 0, address 0, Type DATA_RECORD
        /// and a null data array.
        /// </summary>
        public IntelHex32Record(StreamReader stream)
        {
            if (stream != null)
            {
                m_record = stream.ReadLine();

                // Index 0 holds the colon and is skipped; e.g. ":10010000..." gives length 0x10 =
                // 16, address 0x0100 and type 00.
                m_length = int.Parse(m_record.Substring(1,2), NumberStyles.HexNumber);
                m_address = int.Parse(m_record.Substring(3, 4), NumberStyles.HexNumber);
                // The cast does not check the value, so a type byte outside 0 to 5 yields an
                // unnamed enum value without error.
                m_type = (RecordType)int.Parse(m_record.Substring(7, 2), NumberStyles.HexNumber);

                m_data = new byte[m_length];
                for (int i = 0; i < m_length; i++)
                {
                    // Data byte i starts at character 9 + 2i, so byte 3 is read from characters 15
                    // and 16.
                    m_data[i] = byte.Parse(m_record.Substring(9 + (i*2), 2), NumberStyles.HexNumber);
                }
            }
        }

        public int Length
        {
            get
            {
                return m_length;
            }
        }
        
        public int Address
        {
            get
            {
                return m_address;
            }
        }
        
        public RecordType Type
        {
            get
            {
                return m_type;
            }
        }

        public byte[] ToByteArray()
        {
            // Returns the record's own array, so changes by the caller are seen through this
            // record.
            return m_data;
        }

        public override string ToString()
        {
            return m_record;
        }

        public enum RecordType
        {
            DATA_RECORD = 0,
            END_OF_FILE_RECORD = 1,
            EXTENDED_SEGMENT_ADDRESS_RECORD = 2,
            START_SEGMENT_ADDRESS_RECORD = 3,
            EXTENDED_LINEAR_ADDRESS_RECORD = 4,
            START_LINEAR_ADDRESS_RECORD = 5
        };


    }
}
