using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text;

namespace Neodynamic.SDK.ZPLPrinter
{
  #pragma warning disable
  internal sealed class ZplSerialHelper
  {
    internal static List<String> GetSerialValues(ref ZPLFormat format)
    {
        List<String> values = new List<String>();
        ZPLCmd cmd = null;

        for (int i = 0; i < format.Commands.Count; i++)
        {
            cmd = format.Commands[i];
            if (cmd is ZPLCmdSN)
            {
                values.Add(ExtractTrailingNumber(((ZPLCmdSN)cmd).StartValue));
            }
        }

        return values;
    }

    internal static String ExtractTrailingNumber(string text)
    {
        bool foundDigit = false;
        StringBuilder digits = new StringBuilder();

        for (int i = text.Length - 1; i >= 0; i--)
        {
            char b = text[i];
            if (b >= '0' && b <= '9')
            {
                digits.Append((char)b);
                foundDigit = true;
            }
            else if (foundDigit) break;
        }

        if(digits.Length > 0)
          return StringExtensions.Reverse(digits.ToString());
        else
          return string.Empty;
    }

    internal static List<ZPLFormat> GenerateSerializedLabels(ref ZPLFormat e)
    {
        List<ZPLFormat> rf = new List<ZPLFormat>();

        ZPLCmd cmd = null;
        ZPLCmdPQ pq = new ZPLCmdPQ();
        foreach (ZPLCmd c in e.Commands)
        {
            cmd = c;
            if (cmd is ZPLCmdPQ)
            {
                pq = cmd as ZPLCmdPQ;
                break;
            }
        }

        //Store the numeric part of all the SN strings (sequence number fields) into a list
        List<string> nv = GetSerialValues(ref e);

        //Loop through commands, then store the numbers which should be incremented 
        List<ZPLCmdSN> _seqNumbers = new List<ZPLCmdSN>();

        //create the new ZPL format
        ZPLFormat newF = new ZPLFormat();

        //creates new uoid for the new ZPL format
        string newUoId = Guid.NewGuid().ToString();

        DownloadFormatCmd s = new DownloadFormatCmd { Drive = "page", FontName = newUoId, Extension = ".ZPL" };

        ZPLCmd _tempCmd = null;
        int counter1 = 0;

        //new format: loop through commands, 
        //copies all the non PQ and non SN commands
        //replace each SN command - which is transformed in FN command to field number
        for (int i = 0; i < e.Commands.Count; i++)
        {
            _tempCmd = e.Commands[i];
            if (!(_tempCmd is ZPLCmdPQ))
            {
                if (_tempCmd is ZPLCmdSN)
                {
                    _seqNumbers.Add((ZPLCmdSN)_tempCmd);
                    _tempCmd = new ZPLCmdFN { N = counter1 };
                    counter1++;
                }

                newF.Commands.Add(_tempCmd);

                if (_tempCmd is ZPLCmdXA)
                {
                    newF.Commands.Add(s);
                }
            }
        }

        rf.Add(newF);

        BigInteger bigNumber = 0, offset = 0;
        string fieldData = null;
        StringBuilder sb = new StringBuilder();

        //Loop through from 1 to pq.Q - create the new ZPL format
        //Extract the numbers from sn
        //Increment each number
        for (int i = 0; i < pq.Count; i++)
        {
            ZPLFormat frmt = new ZPLFormat();

            frmt.Commands.Add(new ZPLCmdXA());

            frmt.Commands.Add(new ZPLCmdXF { Drive = s.Drive, Path = s.FontName, Extension = s.Extension });

            for (int j = 0; j < _seqNumbers.Count; j++)
            {
                if (!string.IsNullOrWhiteSpace(nv[j]))
                {
                    frmt.Commands.Add(new ZPLCmdFN { N = j });

                    bigNumber = BigInteger.Parse(nv[j], System.Globalization.CultureInfo.InvariantCulture);

                    if (i > 0)
                    {
                        bigNumber += int.Parse(_seqNumbers[j].Increment) * i;

                        if (bigNumber < 0)
                        {
                            offset = BigInteger.Parse(string.Empty.PadLeft(nv[j].Length, '9')) + 1;
                            bigNumber = (bigNumber % offset + offset) % offset;
                        }
                    }

                    if (_seqNumbers[j].LeadingZeros == 'Y') //if zero padding 
                    {
                        fieldData = bigNumber.ToString().PadLeft(nv[j].Length, '0');
                    }
                    else
                    {
                        fieldData = bigNumber.ToString();
                    }

                    sb.Length = 0;
                    //replace the sequence number string with the new number
                    sb.Append(_seqNumbers[j].StartValue);
                    sb.Insert(_seqNumbers[j].StartValue.LastIndexOf(nv[j]), fieldData);
                    sb.Remove(_seqNumbers[j].StartValue.LastIndexOf(nv[j]) + fieldData.Length, nv[j].Length);

                    frmt.Commands.Add(new ZPLCmdFD { A = sb.ToString() });

                    //reset the stringbuilder
                    sb.Length = 0;
                }
            }

            //if the batch has a quantity greater than 1, add it in the label
            if (pq.Replicates > 1)
            {
                frmt.Commands.Add(new ZPLCmdPQ { Count = pq.Replicates });
            }

            frmt.Commands.Add(new ZPLCmdXZ());

            rf.Add(frmt);
        }

        //finish the last format - add only a ^ID command to erase the page format
        ZPLFormat lastF = new ZPLFormat();
        lastF.Commands.Add(new ZPLCmdXA());
        lastF.Commands.Add(new ZPLCmdID { Drive = s.Drive, FileName = s.FontName, Extension = s.Extension });
        lastF.Commands.Add(new ZPLCmdXZ());

        rf.Add(lastF);

        return rf;
    }

    internal static List<SerialBinding> BuildSerialFieldEntries(ref ZPLFormat e)
    {
        List<SerialBinding> rv = new List<SerialBinding>();

        ZPLCmd cmd = null;
        ZPLCmdPQ pq = new ZPLCmdPQ();
        foreach (ZPLCmd c in e.Commands)
        {
            cmd = c;
            if (cmd is ZPLCmdPQ)
            {
                pq = cmd as ZPLCmdPQ;
                break;
            }
        }

        //Create a list of the sequence numbers
        List<string> numericValues = GetSerialValues(ref e);

        //Create a list of ZPLCmdSN commands
        List<ZPLCmdSN> seqFields = new List<ZPLCmdSN>();

        //create a list of the actual text through the fields
        List<string> fieldDataAndOffsets = GetFieldDataValues(ref e);

        //create a list of offset fields
        List<ZPLCmdSF> offsetFields = new List<ZPLCmdSF>();

        ZPLCmd _tempCmd = null;

        int counter1 = 0;

        //fill the necessary lists
        for (int i = 0; i < e.Commands.Count; i++)
        {
            _tempCmd = e.Commands[i];
            if (!(_tempCmd is ZPLCmdPQ))
            {
                if (_tempCmd is ZPLCmdSN)
                {
                    seqFields.Add((ZPLCmdSN)_tempCmd);
                    counter1++;
                }
                else if (_tempCmd is ZPLCmdFD && ((i + 1) < e.Commands.Count) && e.Commands[i + 1] is ZPLCmdSF)
                {
                    offsetFields.Add((ZPLCmdSF)e.Commands[i + 1]);

                    counter1++;
                    i++;
                }
            }
        }

        BigInteger bigNumber = 0, offset = 0;
        string fieldData = null;
        StringBuilder sb = new StringBuilder();

        //Loop through from 1 to pq.Q - create the series and apply the offsets
        //Extract the numbers from sf
        //Increment each number
        //also, apply the offsets
        for (int i = 0; i < pq.Count; i++)
        {
            for (int j = 0; j < seqFields.Count; j++)
            {
                if (!string.IsNullOrWhiteSpace(numericValues[j]))
                {
                    bigNumber = BigInteger.Parse(numericValues[j], System.Globalization.CultureInfo.InvariantCulture);

                    if (i > 0)
                    {
                        bigNumber += int.Parse(seqFields[j].Increment) * i;

                        if (bigNumber < 0)
                        {
                            offset = BigInteger.Parse(string.Empty.PadLeft(numericValues[j].Length, '9')) + 1;
                            bigNumber = (bigNumber % offset + offset) % offset;
                        }
                    }

                    if (seqFields[j].LeadingZeros == 'Y') //if zero padding 
                    {
                        fieldData = bigNumber.ToString().PadLeft(numericValues[j].Length, '0');
                    }
                    else
                    {
                        fieldData = bigNumber.ToString();
                    }

                    sb.Length = 0;
                    //replace the sequence number string with the new number
                    sb.Append(seqFields[j].StartValue);
                    sb.Insert(seqFields[j].StartValue.LastIndexOf(numericValues[j]), fieldData);
                    sb.Remove(seqFields[j].StartValue.LastIndexOf(numericValues[j]) + fieldData.Length, numericValues[j].Length);

                    rv.Add(new SerialBinding { sequence = i, snCommand = seqFields[j], fdCommand = new ZPLCmdFD { A = sb.ToString() } });

                    //reset the stringbuilder
                    sb.Length = 0;
                }
            }

            //serialized field data logic
            for (int j = 0; j < offsetFields.Count; j++)
            {
                //skip the first item in the series
                if (i > 0)
                {
                    fieldDataAndOffsets[j] = IncrementAlphanumeric(fieldDataAndOffsets[j], offsetFields[j].Mask, offsetFields[j].Fallback);
                }

                rv.Add(new SerialBinding { sequence = i, sfCommand = offsetFields[j], fdCommand = new ZPLCmdFD { A = fieldDataAndOffsets[j] } });
            }

        }

        return rv;
    }

    internal static List<string> GetFieldDataValues(ref ZPLFormat e)
    {
        List<String> a = new List<String>();
        ZPLCmd c = null;

        for (int i = 0; i < e.Commands.Count; i++)
        {
            c = e.Commands[i];
            if (c is ZPLCmdFD)
            {
                if (((i + 1) < e.Commands.Count) && e.Commands[i + 1] is ZPLCmdSF)
                {
                    a.Add(((ZPLCmdFD)c).A);
                    i++;
                }
            }
        }

        return a;
    }


    internal static string IncrementAlphanumeric(string fieldData, string offsetType, string offsetValue)
    {
        string[] offsetPatternSequence = { "AaNnDdHhOo", "HhAaDdNnOo", "DdAaHhNnOo", "OohHaAdDnN",
                                          "onaADhHd", "ohaAoODd", "dnaNhHDd", "nDaAHhNo"};

        int length = fieldData.Length;

        int[] fieldType = new int[length];

        string auxOffsetType = null;

        if (length > offsetType.Length)
        {
            auxOffsetType = offsetType.PadLeft(length, 'X');
        }
        else
        {
            auxOffsetType = offsetType;
        }

        for (int i = length - 1; i >= 0; i--)
        {
            switch (auxOffsetType[i])
            {
                case 'D':
                case 'd':
                    fieldType[i] = 0;
                    break;
                case 'H':
                    fieldType[i] = 1;
                    break;
                case 'h':
                    fieldType[i] = 2;
                    break;
                case 'O':
                case 'o':
                    fieldType[i] = 3;
                    break;
                case 'A':
                    fieldType[i] = 4;
                    break;
                case 'a':
                    fieldType[i] = 5;
                    break;
                case 'N':
                    fieldType[i] = 6;
                    break;
                case 'n':
                    fieldType[i] = 7;
                    break;
                case '%':
                    fieldType[i] = -1;
                    break;
                default:
                    fieldType[i] = -1;
                    break;
            }
        }

        //maps the offset type character to the associated character array string
        //if value is -1, then the character is not replaced
        int[] newFieldValue = new int[length];

        for (int i = length - 1; i >= 0; i--)
        {
            if (fieldType[i] == -1)
            {
                newFieldValue[i] = -1;
            }
            else
            {
                newFieldValue[i] = offsetPatternSequence[fieldType[i]].IndexOf(fieldData[i]);
            }
        }

        //build the chopped up offset value string
        //the offset type string can be bigger in length than the offset value
        //when building the offset value string, take this in consideration
        int[] offsetValueAsInt = new int[length];

        string auxOffsetValue = null;

        if (auxOffsetType.Length > offsetValue.Length)
        {
            auxOffsetValue = offsetValue.PadLeft(auxOffsetType.Length, '0');
        }
        else
        {
            auxOffsetValue = offsetValue;
        }

        for (int i = length - 1; i >= 0; i--)
        {
            //avoid: string index %
            if (fieldType[i] == -1 || auxOffsetValue[i] == '%')
            {
                offsetValueAsInt[i] = -1;
            }
            else
            {
                offsetValueAsInt[i] = offsetPatternSequence[fieldType[i]].IndexOf(auxOffsetValue[i]);

                //offset doesn't include the value we seek, replace it with 0
                if (offsetValueAsInt[i] == -1)
                {
                    offsetValueAsInt[i] = 0;
                }
            }
        }

        //construct the new fieldData
        //create an alligned initial sum for the current digit
        int[] initialSum = new int[length];
        int auxInitialSum = 0;
        int carry = 0;

        for (int i = length - 1; i >= 0; i--)
        {
            if (offsetValueAsInt[i] == -1)
            {
                initialSum[i] = newFieldValue[i];
            }
            else
            {
                auxInitialSum = newFieldValue[i] + offsetValueAsInt[i] + carry;
                carry = 0;
                if (auxInitialSum < offsetPatternSequence[fieldType[i]].Length)
                {
                    initialSum[i] = auxInitialSum;
                }
                else
                {
                    carry = 1;
                    initialSum[i] = auxInitialSum - offsetPatternSequence[fieldType[i]].Length;
                }
            }
        }

        //reconstruct new field data string;
        StringBuilder newfield = new StringBuilder();
        //occurrences of base - 1 representation
        for (int i = 0; i < length; i++)
        {
            if (initialSum[i] == -1)
            {
                newfield.Append(fieldData[i]);
            }
            else
            {
                newfield.Append(offsetPatternSequence[fieldType[i]][initialSum[i]]);
            }
        }

        return newfield.ToString();
    }

    internal static List<ZPLFormat> GenerateFieldSerialLabels(ref ZPLFormat e)
    {
        List<ZPLFormat> rf = new List<ZPLFormat>();

        ZPLCmd cmd = null;
        ZPLCmdPQ pq = new ZPLCmdPQ();
        foreach (ZPLCmd c in e.Commands)
        {
            cmd = c;
            if (cmd is ZPLCmdPQ)
            {
                pq = cmd as ZPLCmdPQ;
                break;
            }
        }

        List<string> fieldDataAndOffsets = GetFieldDataValues(ref e);

        //Loop through commands, then store the numbers which should be incremented 
        List<ZPLCmdSF> _offsetFieldCmds = new List<ZPLCmdSF>();

        //create the new ZPL format
        ZPLFormat newF = new ZPLFormat();

        //creates new uoid for the new ZPL format
        string newUoId = Guid.NewGuid().ToString();

        DownloadFormatCmd s = new DownloadFormatCmd { Drive = "page", FontName = newUoId, Extension = ".ZPL" };

        ZPLCmd _tempCmd = null;
        int counter1 = 0;

        //new format: loop through commands, 
        //copies all the non PQ commands
        //replace each FD command followed by an SF command with an FN command
        for (int i = 0; i < e.Commands.Count; i++)
        {
            _tempCmd = e.Commands[i];
            if (!(_tempCmd is ZPLCmdPQ))
            {
                if (_tempCmd is ZPLCmdFD)
                {
                    if ((i + 1) < e.Commands.Count && e.Commands[i + 1] is ZPLCmdSF)
                    {
                        _offsetFieldCmds.Add((ZPLCmdSF)e.Commands[i + 1]);
                        _tempCmd = new ZPLCmdFN { N = counter1 };
                        counter1++;
                        i++;
                    }
                }

                newF.Commands.Add(_tempCmd);

                if (_tempCmd is ZPLCmdXA)
                {
                    newF.Commands.Add(s);
                }
            }
        }

        rf.Add(newF);

        //Loop through from 1 to pq.Q - construct the new ZPL Format
        for (int i = 0; i < pq.Count; i++)
        {
            ZPLFormat frmt = new ZPLFormat();

            frmt.Commands.Add(new ZPLCmdXA());

            frmt.Commands.Add(new ZPLCmdXF { Drive = s.Drive, Path = s.FontName, Extension = s.Extension });

            for (int j = 0; j < _offsetFieldCmds.Count; j++)
            {
                frmt.Commands.Add(new ZPLCmdFN { N = j });
                //skip the first item in the series
                if (i > 0)
                {
                    fieldDataAndOffsets[j] = IncrementAlphanumeric(fieldDataAndOffsets[j], _offsetFieldCmds[j].Mask, _offsetFieldCmds[j].Fallback);
                }

                frmt.Commands.Add(new ZPLCmdFD { A = fieldDataAndOffsets[j] });
            }

            //if the batch has a quantity greater than 1, add it in the label
            if (pq.Replicates > 1)
            {
                frmt.Commands.Add(new ZPLCmdPQ { Count = pq.Replicates });
            }

            frmt.Commands.Add(new ZPLCmdXZ());

            rf.Add(frmt);
        }

        //finish the last format - add only a ^ID command to erase the page format
        ZPLFormat lastF = new ZPLFormat();
        lastF.Commands.Add(new ZPLCmdXA());
        lastF.Commands.Add(new ZPLCmdID { Drive = s.Drive, FileName = s.FontName, Extension = s.Extension });
        lastF.Commands.Add(new ZPLCmdXZ());

        rf.Add(lastF);

        return rf;
    }

    internal static List<ZPLFormat> GenerateCombinedSerialLabels(ref ZPLFormat e)
    {
        //find the PQ (we need to store the value of the quantity)
        ZPLCmd cmd = null;
        ZPLCmdPQ pq = new ZPLCmdPQ();
        foreach (ZPLCmd c in e.Commands)
        {
            cmd = c;
            if (cmd is ZPLCmdPQ)
            {
                pq = cmd as ZPLCmdPQ;
                break;
            }
        }

        //Array contains ZPL Formats to be returned
        List<ZPLFormat> rf = new List<ZPLFormat>();

        #region Data Storage

        //most pertinent and needed collections
        //Create a list of the sequence numbers
        List<string> numericValues = GetSerialValues(ref e);
        //Create a list of ZPLCmdSN commands
        List<ZPLCmdSN> seqFields = new List<ZPLCmdSN>();
        //Create a list with the numbers that will be replaced with their respective order number
        //this time we have a combination between SN and SF. 
        List<int> seqFieldsIdx = new List<int>();
        //create a list of the actual text through the fields
        List<string> fieldDataAndOffsets = GetFieldDataValues(ref e);
        //create a list of offset fields
        List<ZPLCmdSF> offsetFields = new List<ZPLCmdSF>();
        //create a list of offset fields indexes
        List<int> offsetFieldsIdx = new List<int>();

        #endregion

        #region First Label Standardization and More Data Storage

        //new label construction
        ZPLFormat newF = new ZPLFormat();

        string newUoId = Guid.NewGuid().ToString();
        
        DownloadFormatCmd formatDF = new DownloadFormatCmd { Drive = "page", FontName = newUoId, Extension = ".ZPL" };

        ZPLCmd _tempCmd = null;
        int counter1 = 0;
        for (int i = 0; i < e.Commands.Count; i++)
        {
            _tempCmd = e.Commands[i];
            if (!(_tempCmd is ZPLCmdPQ))
            {
                if (_tempCmd is ZPLCmdSN)
                {
                    seqFields.Add((ZPLCmdSN)_tempCmd);
                    seqFieldsIdx.Add(counter1);
                    _tempCmd = new ZPLCmdFN { N = counter1 };
                    counter1++;
                }
                else if (_tempCmd is ZPLCmdFD)
                {
                    if ((i + 1) < e.Commands.Count && e.Commands[i + 1] is ZPLCmdSF)
                    {
                        offsetFields.Add((ZPLCmdSF)e.Commands[i + 1]);
                        offsetFieldsIdx.Add(counter1);
                        _tempCmd = new ZPLCmdFN { N = counter1 };
                        counter1++;
                        i++;//skip SF
                    }
                }

                newF.Commands.Add(_tempCmd);

                if (_tempCmd is ZPLCmdXA)
                {
                    newF.Commands.Add(formatDF);
                }
            }
        }

        //add the first label;
        rf.Add(newF);

        #endregion

        #region Transformed ZPL Labels

        BigInteger bigNumber = 0, offset = 0;
        string fieldData = null;
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < pq.Count; i++)
        {
            ZPLFormat ZPLf = new ZPLFormat();

            ZPLf.Commands.Add(new ZPLCmdXA());

            ZPLf.Commands.Add(new ZPLCmdXF { Drive = formatDF.Drive, Path = formatDF.FontName, Extension = formatDF.Extension });

            //loop through serial numbers
            for (int j = 0; j < seqFields.Count; j++)
            {
                if (!string.IsNullOrWhiteSpace(numericValues[j]))
                {
                    ZPLf.Commands.Add(new ZPLCmdFN { N = seqFieldsIdx[j] });

                    bigNumber = BigInteger.Parse(numericValues[j], System.Globalization.CultureInfo.InvariantCulture);

                    if (i > 0)
                    {
                        bigNumber += int.Parse(seqFields[j].Increment) * i;

                        if (bigNumber < 0)
                        {
                            offset = BigInteger.Parse(string.Empty.PadLeft(numericValues[j].Length, '9')) + 1;
                            bigNumber = (bigNumber % offset + offset) % offset;
                        }
                    }

                    if (seqFields[j].LeadingZeros == 'Y') //if zero padding 
                    {
                        fieldData = bigNumber.ToString().PadLeft(numericValues[j].Length, '0');
                    }
                    else
                    {
                        fieldData = bigNumber.ToString();
                    }

                    sb.Length = 0;
                    //replace the sequence number string with the new number
                    sb.Append(seqFields[j].StartValue);
                    sb.Insert(seqFields[j].StartValue.LastIndexOf(numericValues[j]), fieldData);
                    sb.Remove(seqFields[j].StartValue.LastIndexOf(numericValues[j]) + fieldData.Length, numericValues[j].Length);

                    ZPLf.Commands.Add(new ZPLCmdFD { A = sb.ToString() });

                    //reset the stringbuilder
                    sb.Length = 0;
                }

            }

            //loop through offset fields
            for (int j = 0; j < offsetFields.Count; j++)
            {
                ZPLf.Commands.Add(new ZPLCmdFN { N = offsetFieldsIdx[j] });

                //skip the first item in the series
                if (i > 0)
                {
                    fieldDataAndOffsets[j] = IncrementAlphanumeric(fieldDataAndOffsets[j], offsetFields[j].Mask, offsetFields[j].Fallback);
                }

                ZPLf.Commands.Add(new ZPLCmdFD { A = fieldDataAndOffsets[j] });
            }

            //if the batch has a quantity greater than 1, add it in the label
            if (pq.Replicates > 1)
            {
                ZPLf.Commands.Add(new ZPLCmdPQ { Count = pq.Replicates });
            }

            ZPLf.Commands.Add(new ZPLCmdXZ());

            rf.Add(ZPLf);

        }
        #endregion

        #region Last Label - Erase The Stored Format With ID

        ZPLFormat lastF = new ZPLFormat();
        lastF.Commands.Add(new ZPLCmdXA());
        lastF.Commands.Add(new ZPLCmdID { Drive = formatDF.Drive, FileName = formatDF.FontName, Extension = formatDF.Extension });
        lastF.Commands.Add(new ZPLCmdXZ());

        rf.Add(lastF);

        #endregion

        return rf;
    }
  }
  #pragma warning restore
}
