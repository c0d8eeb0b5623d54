/*
 * Reads country ranges from a comma-separated text file, one line per ReadCountry call, and
 * returns null at end of file. Lines that split into fewer than seven fields are skipped. The
 * stream stays open until Dispose is called.
 */
using System;
using System.IO;
using System.Globalization;


namespace ValteMex.NetFlow.Processing
{
    internal class IP2CountryFileReader : IIP2CountryReader, IDisposable
    {
        private static NumberFormatInfo numberFormat;
        private bool disposed;

        static IP2CountryFileReader()
        {
            // A fixed '.' decimal separator makes parsing independent of the machine's culture, so
            // "3.5" reads as 3.5 even where the culture uses a comma.
            numberFormat = new NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ".";
            numberFormat.NumberGroupSeparator = ",";
        }


        public IP2CountryFileReader(string filename)
        {
            if (filename == null) { throw new ArgumentNullException("filename"); }
            if (filename.Length == 0) { throw new ArgumentException("filename"); }

            inputFileStream = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            reader = new StreamReader(inputFileStream);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public IP2Country ReadCountry()
        {
            string line;
            string[] data;
            do
            {
                line = reader.ReadLine();
                if (line == null) { return null; }
                lineCount++;
                // With a count of 7, any commas after the sixth stay inside the last field, so a
                // longer line still yields seven parts.
                data = line.Split(new char[] { ',' }, 7);
            } while (data.Length != 7); // Corrupt line: just read the next one
            // Fields 1 and 2 are parsed without stripping quotes, so a quoted or non-numeric bound
            // throws FormatException instead of being skipped. Field 6 becomes the country and
            // field 5 the code.
            IP2Country country = new IP2Country(Convert.ToDouble(data[1], numberFormat),
                                                Convert.ToDouble(data[2], numberFormat),
                                                data[6].Replace("\"", ""),
                                                data[5].Replace("\"", "") );
            return country;
        }


        protected void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // When called from the finalizer, disposing is false, so the reader and stream,
                // which may already be finalized, are left alone.
                if (disposing)
                {
					if (reader != null)
					{
						reader.Dispose();
						reader = null;
					}
					
					if (inputFileStream != null)
					{
						inputFileStream.Dispose();
						inputFileStream = null;
					}
                }
                
                this.disposed = true;
            }
        }


        // Use C# destructor syntax for finalization code.
        ~IP2CountryFileReader()
        {
            // Simply call Dispose(false).
            Dispose(false);
        }
        private FileStream inputFileStream;
        private StreamReader reader;
        private int lineCount;
    }

}
