/*
 * Checks text for the 2D Mailmark form: ASCII only, a leading 'J', and 45 to 90 characters. It
 * then forces C40 encoding and, unless one of 24x24, 32x32 or 16x48 is already set, picks a size
 * by text length before the DataMatrix rendering runs.
 */
using Neodynamic.ReportingServices;
using System.ComponentModel.Design;

internal sealed class MailmarkCmdmBarcode : DataMatrixBarcode
{
    private static string m_validPattern = @"^[\x00-\x7f]*$";

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        if (BarcodeEncoder.IsMatchPattern(GetText(), m_validPattern))
        {
            if (GetText()[0] != 'J')
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

            if (GetText().Length < 45 || GetText().Length > 90)
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        // Each Initialize starts from a fresh ElementLayout before rendering.
        bars = new ElementLayout();

        RenderModules();
    }

    protected override void RenderModules()
    {
        SetEncoding(Neodynamic.ReportingServices.DataMatrixEncoding.C40);

        // A format already set to one of the three sizes is kept as is. Otherwise length decides:
        // 51 characters gives 24x24, 60 gives 16x48 and 71 gives 32x32.
        if (this.Format() != Neodynamic.ReportingServices.DataMatrixFormat.C24X24)
            if (this.Format() != Neodynamic.ReportingServices.DataMatrixFormat.C32X32)
                if (this.Format() != Neodynamic.ReportingServices.DataMatrixFormat.C16X48)
                {
                    SetFormat(Neodynamic.ReportingServices.DataMatrixFormat.C24X24);

                    if (GetText().Length > 51)
                    {
                        if (GetText().Length <= 70)
                        {
                            SetFormat(Neodynamic.ReportingServices.DataMatrixFormat.C16X48);
                        }
                        else if (GetText().Length > 70)
                        {
                            SetFormat(Neodynamic.ReportingServices.DataMatrixFormat.C32X32);
                        }
                    }

                }

        base.RenderModules();
    }
}
