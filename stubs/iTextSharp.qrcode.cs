// Stand-in: iTextSharp's qrcode namespace, which GENERATEBILLCASH.Save.cs imports and the served
// LGPL build of iTextSharp does not hold. Nothing from it is used.
namespace iTextSharp.text.pdf.qrcode { }
