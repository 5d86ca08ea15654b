/*
 * Loads an Intel HEX text file into a 32 KB byte image and exposes that image and slices of it.
 * The constructor fills the image with 0xFF, then reads one IntelHex32Record per line until an
 * end-of-file record appears. Each data record's bytes are copied at its 16-bit address, and the
 * highest address written is kept. Other record types are read and passed over. DataBlock then
 * serves ranges of the image, returning zeros past that highest address.
 */
using System;
using System.IO;

namespace SelriNia.Podium
{
    public class IntelHex32File
    {
        /// <summary>
        /// Image size of 32768 bytes (addresses 0x0000 to 0x7FFF); a data record reaching past
        /// 0x7FFF makes the constructor throw IndexOutOfRangeException.
        /// </summary>
        private const int BUFFER_SIZE = 0x8000;

        private string m_filename;
        private int m_maxaddress;
        private byte[] m_data;

        public IntelHex32File(string filename)
        {
            m_filename = filename;
            StreamReader inputStream = new StreamReader(filename);
            m_data = new byte[BUFFER_SIZE];
            // Bytes that no data record covers keep this 0xFF fill in BinaryData.
            for (int i = 0; i < BUFFER_SIZE; i++)
            {
                m_data[i] = 0xFF;
            }
            try
            {
                m_maxaddress = 0;
                IntelHex32Record record;
                // The loop stops only on an end-of-file record; if the file ends first, ReadLine
                // yields null and record parsing throws.
                do
                {
                    record = new IntelHex32Record(inputStream);
                    if (record.Type == IntelHex32Record.RecordType.DATA_RECORD)
                    {
                        byte[] ba = record.ToByteArray();
                        for (int i = 0; i < record.Length; i++)
                        {
                            m_data[record.Address + i] = ba[i];
                        }
                        // Address of the last byte of this record, e.g. address 0x0100 with length
                        // 16 gives 0x010F.
                        if (record.Address + record.Length - 1 > m_maxaddress)
                        {
                            m_maxaddress = record.Address + record.Length - 1;
                        }
                    }
                } while (record.Type != IntelHex32Record.RecordType.END_OF_FILE_RECORD);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs whether parsing succeeds or throws, so the reader is always closed.
                inputStream.Close();
            }
        }


        public string Name
        {
            get
            {
                // For "C:\fw\app.hex", start is 6 and the dot is at 9, giving Substring(6, 3) =
                // "app"; a path with no dot makes Substring throw.
                int start = m_filename.LastIndexOf("\\") + 1;
                int length = m_filename.LastIndexOf(".");
                return m_filename.Substring(start, length - start);
            }
        }
        public string FullName
        {
            get
            {
                return m_filename;
            }
        }
        public int MaxAddress
        {
            get
            {
                return m_maxaddress;
            }
        }
        public byte[] BinaryData
        {
            get {return m_data;}
        }
        /// <summary>
        /// Copies count bytes from start; positions above MaxAddress come back as 0x00, not the
        /// 0xFF fill. E.g. with MaxAddress 0x0FFF, DataBlock(0x0FFE, 4) returns two image bytes
        /// then 0, 0.
        /// </summary>
        public byte[] DataBlock(int start, int count)
        {
            byte[] ba = new byte[count];
            for (int i = 0; i < count; i++)
            {
                if (start + i > m_maxaddress)
                {
                    ba[i] = 0x00;
                }
                else
                {
                    ba[i] = m_data[start + i];
                }
            }
            return ba;
        }
    }
}
