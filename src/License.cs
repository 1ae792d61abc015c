using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;
using System.Security.Cryptography;
using System.Net;
using System.Net.Sockets;

namespace mm
{
    /// <summary>
    /// Ohjelman käyttöoikeuden tarkastaja.
    /// <para>Käytä tätä luokkaa vain Evaluate()-metodin avulla.</para>
    /// </summary>
    public static class License
    {
        #region Muuttujat(ei dokumentoitu tuotteen ulkopuolelle)

        /// <summary>
        /// Lisensointitiedoston nimi.
        /// </summary>
        internal static String File { get; private set; } = "";

        /// <summary>
        /// Tuotteen käyttöoikeus tarkasteltavalla ajanhetkellä.
        /// </summary>
        public static Boolean Valid { get; private set; } = false;

        /// <summary>
        /// Aktivoinnin sarjanumero.
        /// </summary>
        public static String Serial { get; private set; } = "";

        /// <summary>
        /// Aktivoinnin henkilötieto.
        /// </summary>
        public static String User { get; private set; } = "";

        /// <summary>
        /// Aktivoinnin organisaatiotieto.
        /// </summary>
        public static String Organisation { get; private set; } = "";

        /// <summary>
        /// Aktivoinnin sähköpostiosoite.
        /// </summary>
        public static string Email { get; private set; } = "";

        /// <summary>
        /// Asennuksen tunniste.
        /// </summary>
        public static string Id { get; private set; } = "";

        /// <summary>
        /// Aktivoinnin vahvistustunniste.
        /// </summary>
        public static string Key { get; private set; } = "";

        /// <summary>
        /// Käyttöoikeuden tila sekä voimassaolon päättymisaika.
        /// </summary>
        public static string Status { get; private set; } = "Edellyttää aktivointia";

        /// <summary>
        /// Lisensoinnin valintojen tarkastelun lokitiedot.
        /// </summary>
        internal static String Log { get; private set; } = "";

        /// <summary>
        /// Satunnaisluvun perusarvo.
        /// </summary>
        static Int32 Seed = 0;

        #endregion

        #region Windowsin rajapintakutsut

        /// <summary>
        /// Hakee levyosion yksilöllisen numeron.
        /// </summary>
        /// <param name="PathName"></param>
        /// <param name="VolumeNameBuffer"></param>
        /// <param name="VolumeNameSize"></param>
        /// <param name="VolumeSerialNumber"></param>
        /// <param name="MaximumComponentLength"></param>
        /// <param name="FileSystemFlags"></param>
        /// <param name="FileSystemNameBuffer"></param>
        /// <param name="FileSystemNameSize"></param>
        /// <returns></returns>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        static extern Int64 GetVolumeInformationA(String PathName, IntPtr VolumeNameBuffer, Int32 VolumeNameSize, out UInt32 VolumeSerialNumber, IntPtr MaximumComponentLength, IntPtr FileSystemFlags, IntPtr FileSystemNameBuffer, Int32 FileSystemNameSize);

        /// <summary>
        /// Hakee tiedoston osion INI-tiedostosta.
        /// </summary>
        /// <param name="lpAppName">TIEDOSTON OSION NIMI, jonka avain lähetetään kutsujalle.
        /// <para>Jos vaihtoehto on NULL, niin lähetetään osion nimet (jos niitä on enemmän kuin yksi).</para>
        /// <para>Jos osan nimiä ei ole, niin lähetetään tyhjä mjono (NULL).</para></param>
        /// <param name="lpKeyName">AVAIN, jonka arvo lähetetään kutsujalle.
        /// <para>Jos vaihtoehto on NULL, niin lähetetään avaimen nimet (jos niitä on enemmän kuin yksi).</para>
        /// <para>Jos avaimen nimeä ei ole, niin lähetetään tyhjä mjono (NULL).</para></param>
        /// <param name="lpDefault">PALAUTETTAVA OLETUSARVO.
        ///	<para>Jos vaihtoehto on NULL, niin, oletusarvo on tyhjä (NULL).</para></param>
        /// <param name="lpReturnedString">TIEDOT, joita kutsuja vaatii.</param>
        /// <param name="nSize">TIEDOT-puskurin koko.</param>
        /// <param name="lpFileName">TIEDOSTON tunnistin.</param>
        /// <returns>Lähetettyjen tavujen määrä.</returns>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        static extern Int32 GetPrivateProfileStringA(String lpAppName, String lpKeyName, String lpDefault, StringBuilder lpReturnedString, Int32 nSize, String lpFileName);

        /// <summary>
        /// Kopioi rivin INI-tiedostoon.
        /// <para>Soveltuu vain yksittäisten rivien kirjoittamiseen.</para>
        /// </summary>
        /// <param name="lpAppName">TIEDOSTON OSION NIMI, lisätään, jos puuttuu, muuten ohitetaan.</param>
        /// <param name="lpKeyName">AVAIMEN NIMI, lisätään, jos puuttuu, korvataan, jos löytyy.</param>
        /// <param name="lpDefault">Avaimen tietojen arvo.</param>
        /// <param name="lpFileName">TIEDOSTON tunnistin.</param>
        /// <returns>Kirjoitetut tavut.</returns>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        static extern Int32 WritePrivateProfileStringA(String lpAppName, String lpKeyName, String lpDefault, String lpFileName);

        /// <summary>
        /// Hakee Microsoft Windows -ohjelmiston rekisterin avaimen.
        /// </summary>
        /// <param name="hKey">AVAIMEN hakemisto.
        /// <para>Yleensä muodossa: HKEY_CLASSES_ROOT, HKEY_CURRENT_CONFIG, HKEY_CURRENT_USER, HKEY_LOCAL_MACHINE tai HKEY_USERS.</para></param>
        /// <param name="lpSubKey">AVAINHAKEMISTON tunnistin.</param>
        /// <param name="ulOptions">VALINNAINEN ASETUS.
        ///	<para>Jos vaihtoehto on NULL, niin tätä ei oteta huomioon.</para></param>
        /// <param name="samDesired">VAATIMANI oikeudet.
        ///	<para>Yleiset vaihtoehdot ovat mm: KEY_QUERY_VALUE, KEY_SET_VALUE sekä KEY_ALL_ACCESS.</para></param>
        /// <param name="phkResult">AVAIMEN TUNNISTIN</param>
        /// <returns>ERROR_SUCCESS, jos kaikki vastaa pyyntöä. Muuten jokin muu numeerinen vastaus.</returns>
        [DllImport("advapi32", CharSet = CharSet.Ansi)]
        static extern Int32 RegOpenKeyExA(Int32 hKey, String lpSubKey, Int32 ulOptions, Int32 samDesired, out IntPtr phkResult);

        /// <summary>
        /// Hakee kohdeparametrin nimen ja arvon.
        /// </summary>
        /// <param name="hKey">AIKAISEMMIN RegOpenKeyEx kutsun avaimen tunnistin.</param>
        /// <param name="lpValueName">ARVON nimi.</param>
        /// <param name="lpReserved">VARATTU arvo.
        ///	<para>Pelkkä NULL käy varattu arvoksi.</para></param>
        /// <param name="lpType">TIEDON ARVON tyyppi.
        ///	<para>Jos tätä ei haluta, niin NULL.</para></param>
        /// <param name="lpDatae">Arvon tiedot.</param>
        /// <param name="lpcbData">Arvon tiedon koko.</param>
        /// <returns>ERROR_SUCCESS on onnistunut pyyntö. Muuten muu numeerinen vastaus.</returns>
        [DllImport("advapi32", CharSet = CharSet.Ansi)]
        static extern Int32 RegQueryValueExA(IntPtr hKey, String lpValueName, Int32 lpReserved, IntPtr lpType, IntPtr lpDatae, ref int lpcbData);

        /// <summary>
        /// Sulkee tietyn rekisterin avaimen.
        /// </summary>
        /// <param name="hKey">AIKAISEMMIN RegOpenKeyEx kutsun avaimen tunnistin.</param>
        /// <returns>ERROR_SUCCESS on onnistunut pyyntö. Muuten muu numeerinen vastaus.</returns>
        [DllImport("advapi32", CharSet = CharSet.Ansi)]
        static extern Int32 RegCloseKey(IntPtr hKey);

        #endregion

        #region Rajapintakutsut: SafeGuard LicenseWare(32-bit versio)

        /// <summary>
        /// Suorittaa ensimmäisen tunnistautumisen varmennuslaitteelle ja generoi siitä koodin.
        /// <para>Tarkista funktion paluuarvo.</para>
        /// </summary>
        /// <param name="AuhtentCode">Lähetetyt koodit ja muut tiedot.</param>
        /// <param name="AppRandNum">Sovelluksen lähettämä satunnaismäärä.</param>
        /// <param name="LibRandNum">Kirjaston palauttama satunnaismäärä.</param>
        /// <returns>SG_RET_NO_ERROR, jos kaikki vastaa pyyntöä. Muuten määritelty virhe.</returns>
        [DllImport("sglw32.dll", EntryPoint = "SglAuthentA", CharSet = CharSet.Ansi)]
        public static extern UInt32 SglAuthentA32(
            [Out]
			UInt32[] AuhtentCode,
            [In]
			[Out]
			UInt32[] AppRandNum,
            [In]
			UInt32[] LibRandNum);

        /// <summary>
        /// Suorittaa toisen tunnistautumisen varmennuslaitteelle ja generoi siitä koodin.
        /// <para>Tarkista funktion paluuarvo.</para>
        /// </summary>
        /// <param name="LibRandNum">Lähetetyt satunnaisluvut.</param>
        /// <returns>SG_RET_NO_ERROR, jos kaikki vastaa pyyntöä. Muuten määritelty virhe.</returns>
        [DllImport("sglw32.dll", EntryPoint = "SglAuthentB", CharSet = CharSet.Ansi)]
        public static extern UInt32 SglAuthentB32(
            [Out]
            UInt32[] LibRandNum);

        /// <summary>
        /// Suorittaa järjestelmän sarjanumeron tarkastelun.
        /// <para>Tarkista funktion paluuarvo.</para>
        /// </summary>
        /// <param name="ProductId">Varmennuslaitteen tunnistusnumero.</param>
        /// <param name="SerialNumber">Järjestelmän sarjanumero.</param>
        /// <returns>SG_RET_NO_ERROR, jos kaikki vastaa pyyntöä. Muuten määritelty virhe.</returns>
        [DllImport("sglw32.dll", EntryPoint = "SglReadSerialNumber", CharSet = CharSet.Ansi)]
        public static extern UInt32 SglReadSerialNumber32(
            [Out]
            UInt32 ProductId,
            [In]
			UInt32[] SerialNumber);

        /// <summary>
        /// Suorittaa tietojen koodauksen tai dekoodauksen.
        /// <para>Tarkista funktion paluuarvo.</para>
        /// </summary>
        /// <param name="ProductId">Varmennuslaitteen tunnistusnumero.</param>
        /// <param name="KeyNum">Avaimen numero.</param>
        /// <param name="CryptMode">Koodauksen tapa.</param>
        /// <param name="BlockCnt">Lohkojen määrä.</param>
        /// <param name="Data">Koodattujen tietojen puskuri, vaihdetaan tietojen arvon kanssa.</param>
        /// <returns>SG_RET_NO_ERROR, jos kaikki vastaa pyyntöä. Muuten määritelty virhe.</returns>
        [DllImport("sglw32.dll", EntryPoint = "SglCryptLock", CharSet = CharSet.Ansi)]
        public static extern UInt32 SglCryptLock32(
            [Out]
            UInt32 ProductId,
            [Out]
			UInt32 KeyNum,
            [Out]
			UInt32 CryptMode,
            [Out]
			UInt32 BlockCnt,
            [In]
			UInt32[] Data);

        #endregion

        #region Rajapintakutsut: SafeGuard LicenseWare(64-bit versio)

        /// <summary>
        /// Suorittaa ensimmäisen tunnistautumisen varmennuslaitteelle ja generoi siitä koodin.
        /// <para>Tarkista funktion paluuarvo.</para>
        /// </summary>
        /// <param name="AuhtentCode">Lähetetyt koodit ja muut tiedot.</param>
        /// <param name="AppRandNum">Sovelluksen lähettämä satunnaismäärä.</param>
        /// <param name="LibRandNum">Kirjaston palauttama satunnaismäärä.</param>
        /// <returns>SG_RET_NO_ERROR, jos kaikki vastaa pyyntöä. Muuten määritelty virhe.</returns>
        [DllImport("sglw64.dll", EntryPoint = "SglAuthentA", CharSet = CharSet.Ansi)]
        public static extern UInt32 SglAuthentA64(
            [Out]
			UInt32[] AuhtentCode,
            [In]
			[Out]
			UInt32[] AppRandNum,
            [In]
			UInt32[] LibRandNum);

        /// <summary>
        /// Suorittaa toisen tunnistautumisen varmennuslaitteelle ja generoi siitä koodin.
        /// <para>Tarkista funktion paluuarvo.</para>
        /// </summary>
        /// <param name="LibRandNum">Lähetetyt satunnaisluvut.</param>
        /// <returns>SG_RET_NO_ERROR, jos kaikki vastaa pyyntöä. Muuten määritelty virhe.</returns>
        [DllImport("sglw64.dll", EntryPoint = "SglAuthentB", CharSet = CharSet.Ansi)]
        public static extern UInt32 SglAuthentB64(
            [Out]
            UInt32[] LibRandNum);

        /// <summary>
        /// Suorittaa järjestelmän sarjanumeron tarkastelun.
        /// <para>Tarkista funktion paluuarvo.</para>
        /// </summary>
        /// <param name="ProductId">Varmennuslaitteen tunnistusnumero.</param>
        /// <param name="SerialNumber">Järjestelmän sarjanumero.</param>
        /// <returns>SG_RET_NO_ERROR  jos kaikki vastaa pyyntöä. Muuten määritelty virhe.</returns>
        [DllImport("sglw64.dll", EntryPoint = "SglReadSerialNumber", CharSet = CharSet.Ansi)]
        public static extern UInt32 SglReadSerialNumber64(
            [Out]
            UInt32 ProductId,
            [In]
			UInt32[] SerialNumber);

        /// <summary>
        /// Suorittaa tietojen koodauksen tai dekoodauksen.
        /// <para>Tarkista funktion paluuarvo.</para>
        /// </summary>
        /// <param name="ProductId">Varmennuslaitteen tunnistusnumero.</param>
        /// <param name="KeyNum">Avaimen numero.</param>
        /// <param name="CryptMode">Koodauksen tapa.</param>
        /// <param name="BlockCnt">Lohkojen määrä.</param>
        /// <param name="Data">Koodattujen tietojen puskuri, vaihdetaan tietojen arvon kanssa.</param>
        /// <returns>SG_RET_NO_ERROR, jos kaikki vastaa pyyntöä. Muuten määritelty virhe.</returns>
        [DllImport("sglw64.dll", EntryPoint = "SglCryptLock", CharSet = CharSet.Ansi)]
        public static extern UInt32 SglCryptLock64(
            [Out]
            UInt32 ProductId,
            [Out]
			UInt32 KeyNum,
            [Out]
			UInt32 CryptMode,
            [Out]
			UInt32 BlockCnt,
            [In]
			UInt32[] Data);

        #endregion

        #region Kutsu(ei dokumentoitu tuotteen ulkopuolelle)

        /// <summary>
        /// Hakee tiedoston INI-rivin tiedon.
        /// </summary>
        /// <param name="File">Tiedoston nimi.</param>
        /// <param name="Section">TIEDOSTON OSION NIMI</param>
        /// <param name="Value">AVAIMEN NIMI</param>
        /// <param name="Default">PALAUTETTAVA OLETUSARVO</param>
        /// <returns>Riviltä saatu tieto.</returns>
        private static String Ini(String File, String Section, String Value, String Default)
        {
            // Values longer than 199 characters are cut at the buffer size.
            StringBuilder Buffer = new StringBuilder(200);
            GetPrivateProfileStringA(Section, Value, Default, Buffer, 200, File);
            return Buffer.ToString();
        }

        /// <summary>
        /// Hakee rekisterin kohdan tiedon.
        /// </summary>
        /// <param name="Key">AVAINHAKEMISTON tunnistin</param>
        /// <param name="Value">ARVON nimi</param>
        /// <returns>Arvon tiedot.</returns>
        private static String RegistryValue(String Key, String Value)
        {
            // If the key cannot be opened or the value cannot be read, including a value longer
            // than the 200-byte buffer, the result stays empty.
            String Data = "";
            IntPtr Kyr = IntPtr.Zero;

            if (RegOpenKeyExA(unchecked((int)0x80000002), Key, 0, 0x101, out Kyr) == 0)
            {
                Int32 Bufsize = 200;
                IntPtr Ptr = Marshal.AllocHGlobal(new IntPtr(Bufsize));

                if (RegQueryValueExA(Kyr, Value, 0, IntPtr.Zero, Ptr, ref Bufsize) == 0)
                {
                    // On success Bufsize holds the byte count including the terminating null, and
                    // the -1 drops that null.
                    Data = Marshal.PtrToStringAnsi(Ptr, Bufsize - 1);
                }
                Marshal.FreeHGlobal(Ptr);
                RegCloseKey(Kyr);
            }
            return Data;
        }

        /// <summary>
        /// Muuttaa päiväyksen numeroksi.
        /// </summary>
        /// <param name="Date"></param>
        /// <returns></returns>
        private static Int32 Datum(DateTime Date)
        {
            // Packs the date as yyyyMMdd digits, so comparing the integers orders by date.
            return Date.Year * 10000 + Date.Month * 100 + Date.Day;
        }

        /// <summary>
        /// Valitsee myöhäisemmän arvon.
        /// </summary>
        /// <param name="a">Ensimmäisen arvon</param>
        /// <param name="b">Toisen arvon</param>
        /// <returns>Myöhäisemmän arvon.</returns>
        private static Int32 Later(Int32 a, Int32 b) { return (b <= a) ? a : b; }

        /// <summary>
        /// Suorittaa matemaattisen operaation RSA-avaimen avulla.
        /// </summary>
        /// <param name="x">Numero joka kertolaskun viedään.</param>
        /// <param name="pg">Julkinen luku.</param>
        /// <param name="m">Moduuli.</param>
        /// <returns>Lasketun arvon.</returns>
        static private Double Rsa64(Double x, Double pg, Double m)
        {
            try
            {
                Double a;
                Double y = 1;

                // Square-and-multiply modular power in doubles. Example: Rsa64(3, 5, 7) = 3^5 mod
                // 7 = 243 mod 7 = 5. Products stay exact only while x * x is below 2^53, so m must
                // stay under about 94.9 million, as every modulus here does.
                while (pg > 0)
                {
                    if (pg / 2.0 == Math.Floor(pg / 2.0))
                    {
                        a = x * x;
                        try { x = a - Math.Floor(a / m) * m; }
                        catch { }
                        pg = pg / 2.0;
                    }
                    else
                    {
                        a = x * y;
                        try { y = a - Math.Floor(a / m) * m; }
                        catch { }
                        pg--;
                    }
                }
                return y;
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Toteuttaa pseudosatunnaisen arvon generaattorin.
        /// </summary>
        /// <param name="n">Paluuarvon maksimi.</param>
        /// <returns>Muodostettu arvo.</returns>
        static private Int32 Random(Int32 n)
        {
            try
            {
                Int32 R;
                // Schrage's split keeps 48271 * R within Int32. R < 44488, so at most 48271 *
                // 44487 = 2,147,431,977, below Int32.MaxValue.
                Int32 Q = (Int32)Math.Round((double)(Seed) / 44488);
                R = Seed % 44488;
                Int32 Tmp = 48271 * R - 3399 * Q;
                if (Tmp >= 0)
                    Seed = Tmp;
                else
                    Seed = Tmp + Int32.MaxValue;
                // For n > 1 this is used as a 1-based index up to n - 1. For n == 1, and also for
                // n == 0, the result is 1.
                Int32 Result = (n == 1) ? 0 : (Seed - 1) % (n - 1);
                if (Result == 0)
                    Result = 1;
                else if (Result > n)
                    Result = n;
                return Result;
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Luo kuitin tavujen määrästä.
        /// </summary>
        /// <param name="s">Tietoraja</param>
        /// <param name="p">Tarkastelurajan pituus</param>
        /// <param name="q">Avain</param>
        /// <param name="r">Paluuarvon muoto: 0 = 8 merkkiä, parillinen = 3 merkkiä, pariton = 2 merkkiä.</param>
        /// <returns>Pelkistetyn kuitin</returns>
        static private string Hash(string s, Int32 p, Int32 q, Int32 r)
        {
            try
            {
                byte[] Bytes = new byte[4];
                byte[] Bytes64 = new byte[4];
                Int32 I, J, K;
                String S;

                String Rethash = string.Copy(s);
                // Strings of 1 or 2 characters are padded to 3 by repetition: "a" becomes "aaa"
                // and "ab" becomes "ababab", then "bab". Without this, J - Random(J) - 1 is
                // negative, the index throws and the catch returns "".
                if (Rethash.Length > 0 && Rethash.Length < 3)
                {
                    Rethash = Rethash + Rethash + Rethash;
                    Rethash = Rethash.Substring(Rethash.Length - 3);
                }

                // Seed is reset on every call, so the same inputs always give the same hash,
                // whatever Random was called for before.
                Seed = q ^ (-p);
                J = Rethash.Length - 1;
                Bytes[0] = unchecked((byte)0);
                Bytes[1] = unchecked((byte)0xAA);
                Bytes[2] = unchecked((byte)0xFB);
                Bytes[3] = unchecked((byte)0x45);
                for (I = 1; I < (J + 2); I++)
                {
                    K = Random(J);
                    Bytes64[0] = (byte)Rethash[(I - 1)];
                    Bytes64[1] = (byte)Rethash[(K - 1)];
                    Bytes64[2] = (byte)Rethash[((J - Random(J)) - 1)];
                    Bytes64[3] = (byte)(255 - Rethash[(I - 1)]);
                    Bytes[0] = (byte)(~Bytes64[0] ^ 1 ^ Bytes64[2] ^ Bytes[0]);
                    Bytes[1] = (byte)(((Bytes64[0] & Bytes64[1]) | Bytes64[2]) ^ Bytes[1]);
                    Bytes[2] = (byte)(((Bytes64[0] & (~Bytes64[1])) | (~Bytes64[2])) ^ Bytes[2]);
                    Bytes[3] = (byte)(Bytes64[0] | (Bytes64[1] & Bytes64[2] & Bytes[1]));
                }
                Bytes[0] = (byte)Random(Bytes[0]);
                Bytes[1] = (byte)Random(Bytes[1]);
                Bytes[2] = (byte)Random(Bytes[2]);
                Bytes[3] = (byte)Random(Bytes[3]);
                S = Bytes[0].ToString("X2") + Bytes[1].ToString("X2") + Bytes[2].ToString("X2") + Bytes[3].ToString("X2");
                if (r == 0)
                    return S;
                else if (r % 2 == 0)
                {
                    // XORs the first and last three hex digits. For "12345678", 0x123 ^ 0x678 =
                    // 0x75B.
                    I = Int32.Parse(S.Substring(0, 3), System.Globalization.NumberStyles.HexNumber) ^ Int32.Parse(S.Substring(S.Length - 3, 3), System.Globalization.NumberStyles.HexNumber);
                    return I.ToString("X3");
                }
                // XORs the four bytes. For "12345678", 0x12 ^ 0x34 ^ 0x56 ^ 0x78 = 0x08, giving
                // "08".
                I = Int32.Parse(S.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) ^ Int32.Parse(S.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) ^ Int32.Parse(S.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) ^ Int32.Parse(S.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                return I.ToString("X2");
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Palauttaa annetun tekstin osan, virheessä tyhjän.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        static private string SubString(string str, int start, int count)
        {
            try
            {
                // Out-of-range slices give an empty string instead of throwing, so callers slice
                // fixed positions without checking lengths.
                return str.Substring(start, count);
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Muuttaa annetun tekstin tavuksi
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        static private Byte HexToByte(String str)
        {
            try
            {
                // Empty or non-hex text gives 0 here, and callers compare against that.
                return Byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Muuttaa annetun tekstin numeroksi.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        static private Int32 HexToInt(String str)
        {
            try
            {
                return Int32.Parse(str, System.Globalization.NumberStyles.HexNumber);
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Suorittaa tietojen koodauksen
        /// </summary>
        /// <param name="Data">Purettavatiedot</param>
        /// <param name="Key">Avain</param>
        static public void SglEncode(uint[] Data, uint[] Key)
        {
            /* Use 32 rounds */
            uint n = 32;
            // Encodes the 64-bit block in Data[0..1] in place over 32 rounds, using the four words
            // of Key. It relies on uint wrap-around, so the additions would throw in a checked
            // context.
            uint sum = 0;
            uint y = Data[0];
            uint z = Data[1];
            uint delta = 0x9E3779B9;

            while (n-- > 0)
            {
                sum += delta;
                y += ((z << 4) + Key[0]) ^ (z + sum) ^ ((z >> 5) + Key[1]);
                z += ((y << 4) + Key[2]) ^ (y + sum) ^ ((y >> 5) + Key[3]);
            }

            Data[0] = y;
            Data[1] = z;
        }

        #endregion

        #region Tarkastus

        /// <summary>
        /// Suorittaa järjestelmän tulkinnan.
        /// <para>Tee tämä ennekuin käytät muita tässä luokassa olevia metodeja tai funktioita.</para>
        /// </summary>
        public static void Evaluate()
        {
            try
            {
                // All properties are reset first so a failure part-way cannot leave values from an
                // earlier call. Log is never cleared and keeps growing across calls.
                Valid = false;
                Serial = "";
                User = "";
                Organisation = "";
                Status = "Edellyttää aktivointia";
                File = "";
                Id = "";
                Key = "";
                File = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BelmeLia Oy\\" + Application.ProductName + "\\" + Application.ProductName + ".lic";
                Log += "Tiedosto=" + File + "\r\n";
                Serial = Ini(File, "Aktivointi", "Sarjanumero", "");

                Log += "Sarjanumero=" + Serial + "\r\n";
                User = RegistryValue(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "RegisteredOwner");
                // The registered owner is only a default while no serial is stored. Once a serial
                // is present, a missing entry reads as empty.
                User = Ini(File, "Aktivointi", "Henkilö", Serial == "" ? User : "");
                Log += "Käyttäjä=" + User + "\r\n";
                Organisation = RegistryValue(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "RegisteredOrganization");
                Organisation = Ini(File, "Aktivointi", "Organisaatio", Serial == "" ? Organisation : "");

                Log += "Organisaatio=" + Organisation + "\r\n";

                Email = Ini(File, "Aktivointi", "Sähköposti", "");

                Log += "Sähköposti=" + Email + "\r\n";

                String Id1 = RegistryValue(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductId").ToUpper();
                Log += "Laitteisto(1)=" + Id1 + "\r\n";

                String Id2 = RegistryValue(@"SOFTWARE\Microsoft\Cryptography", "MachineGuid").ToUpper();
                Log += "Laitteisto(2)=" + Id2 + "\r\n";

                String Id3 = "";
                try
                {
                    ManagementClass OSMachine = new ManagementClass("Win32_ComputerSystemProduct");
                    try
                    {
                        // Only the first instance is used. Any WMI failure leaves Id3 empty.
                        foreach (ManagementObject item in OSMachine.GetInstances())
                        {
                            Id3 = item.Properties["UUID"].Value.ToString();
                            break;
                        }
                    }
                    catch { }
                    OSMachine.Dispose();
                }
                catch { }
                Log += "Laitteisto(3)=" + Id3 + "\r\n";

                UInt32 VSN = 0;
                GetVolumeInformationA(System.IO.Path.GetPathRoot(System.Environment.SystemDirectory), IntPtr.Zero, 0, out VSN, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, 0);
                String Id4 = VSN.ToString("X");
                Log += "Laitteisto(4)=" + Id4 + "\r\n";

                String Id5 = "";
                // Both pairs must be non-empty. Id4 is never empty, because a failed volume call
                // leaves VSN 0 and prints "0".
                if (Id1 + Id3 != "" && Id2 + Id4 != "")
                {
                    // Both Hash calls give 8 hex digits, and their XOR is printed with X8, so Id5
                    // is always 8 characters when set. This matches the slices at 660.
                    Id5 = (HexToInt(Hash(Id1 + Id3, 4259, 313, 0)) ^ HexToInt(Hash(Id2 + Id4, 1309, 444, 0))).ToString("X8");
                }
                Log += "Laitteisto(5)=" + Id5 + "\r\n";

                Id = "";
                if (Id5 != "")
                    try
                    {
                        //Järjestelmän asemasta riippuvaiset koodit
                        double rg = 0;
                        double m = 0;
                        var Sum = 0;
                        var Sum2 = 0;
                        byte Num = 0;
                        byte Chk = 0;
                        if (Application.ProductName == "belmeLia")
                        {
                            rg = 185;
                            m = 4391213;
                            Chk = 1;
                        }
                        if (Application.ProductName == "mMestari")
                        {
                            rg = 183;
                            m = 7377247;
                            Chk = 2;
                        }
                        // Each 4-digit half of Id5 (0..0xFFFF) is raised modulo m and printed as 8
                        // hex digits, which gives c 16 characters.
                        var c = ((Int32)Rsa64(HexToInt(SubString(Id5, 0, 4)), rg, m)).ToString("X8") + ((Int32)Rsa64(HexToInt(SubString(Id5, 4, 4)), rg, m)).ToString("X8");
                        //Lisensointi
                        for (Int32 i = 1; i < 5; i++)
                        {
                            for (Int32 j = 1; j < 5; j++)
                            {
                                Num = HexToByte(SubString(c, ((i - 1) * 4) + (j - 1), 1));
                                // Digits in odd positions count double. For the group "1A2B": 2 +
                                // 10 + 4 + 11 = 27, and 27 % 7 = 6, so "1A2B6-" is appended.
                                Num = (Byte)(Num + (Num * (j % 2)));
                                Sum = Sum + Num;
                            }
                            // Group sums are added to Sum2, with odd groups counted twice.
                            Sum2 = Sum2 + Sum + (Sum * (i % 2));
                            Num = (Byte)(Sum % 7);
                            Id += SubString(c, (i - 1) * 4, 4) + Num + "-";
                            Sum = 0;
                        }
                        Chk = (byte)(Chk + 32);
                        Id = Id + Chk.ToString("X2") + (Sum2 % 151).ToString("X2");
                        Sum = 0;
                        for (Int32 i = 25; i < 29; i++)
                        {
                            Num = HexToByte(SubString(Id, (i - 1), 1));
                            Num = (Byte)(Num + (Num * (i % 2)));
                            Sum = Sum + Num;
                        }
                        Num = (Byte)(Sum % 7);
                        // Id ends at 29 characters: four groups of "hhhhC-" (24 characters), two
                        // stage hex digits, two hex digits of Sum2 % 151, and one check digit. The
                        // key check below requires the same length 29 and layout.
                        Id = Id + Num;
                    }
                    catch { }

                Log += "Asennustunnus=" + Id + "\r\n";
                Int32 tnyt = Datum(DateTime.Now);    //Päivä
                Log += "Päiväys(1)=" + tnyt + "\r\n";

                DateTime dbuild = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc); //GMT+0
                // The build number of the assembly version is taken as a day count from the base
                // date set just above.
                dbuild = dbuild.AddDays(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build);
                Int32 tbuild = Datum(dbuild.ToLocalTime());
                tnyt = Later(tnyt, tbuild); //myöhäisempi päivämäärä
                // The date used is the latest of the clock, the build date, the executable's
                // creation time, the last boot and the folder access times below, so turning the
                // clock back does not move it earlier.
                tnyt = Later(tnyt, Datum(new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).CreationTime)); //käsiteltävän tiedoston päivämäärä
                Log += "Päiväys(2)=" + tnyt + "\r\n";

                // Defaults to tnyt so that a failed WMI query cannot lower the date.
                Int32 tboot = tnyt;
                try
                {
                    ManagementClass OSMachine = new ManagementClass("Win32_OperatingSystem");
                    try
                    {
                        foreach (ManagementObject item in OSMachine.GetInstances())
                        {
                            tboot = Datum(ManagementDateTimeConverter.ToDateTime(item.Properties["LastBootUpTime"].Value.ToString()));
                            break;
                        }
                    }
                    catch { }
                    OSMachine.Dispose();
                    tnyt = Later(tnyt, tboot);
                }
                catch { }
                Log += "Päiväys(3)=" + tnyt + "\r\n";

                try
                {
                    tnyt = Later(tnyt, Datum(System.IO.File.GetLastAccessTime(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData))));
                    tnyt = Later(tnyt, Datum(System.IO.File.GetLastAccessTime(System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop))));
                    tnyt = Later(tnyt, Datum(System.IO.File.GetLastAccessTime(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal))));
                    tnyt = Later(tnyt, Datum(System.IO.File.GetLastAccessTime(System.Environment.GetFolderPath(Environment.SpecialFolder.System))));
                    tnyt = Later(tnyt, Datum(System.IO.File.GetLastAccessTime(System.Environment.GetFolderPath(Environment.SpecialFolder.Recent))));
                }
                catch { }
                Log += "Päiväys(4)=" + tnyt + "\r\n";

                try
                {
                    byte[] time = new byte[48];
                    time[0] = 27;
                    IPEndPoint address = new IPEndPoint(Dns.GetHostEntry("fi.pool.ntp.org").AddressList[0], 123);
                    using (UdpClient socket = new UdpClient())
                    {
                        socket.Connect(address);
                        socket.Send(time, time.Length);
                        // The timeout must be set before Receive. Without it, a missing reply
                        // would block indefinitely. A timeout, DNS failure or socket error throws
                        // and leaves tnyt as computed locally.
                        socket.Client.ReceiveTimeout = 500;
                        time = socket.Receive(ref address);
                    }
                    // Bytes 40-47 are the transmit timestamp: big-endian seconds and fraction
                    // since the NTP era start. They are swapped to host order on little-endian
                    // machines.
                    UInt64 intpart = BitConverter.ToUInt32(time, 40);
                    UInt64 fractpart = BitConverter.ToUInt32(time, 44);
                    if (BitConverter.IsLittleEndian)
                    {
                        intpart = ((intpart & 0x000000ff) << 24) | ((intpart & 0x0000ff00) << 8) | ((intpart & 0x00ff0000) >> 8) | ((intpart & 0xff000000) >> 24);
                        fractpart = ((fractpart & 0x000000ff) << 24) | ((fractpart & 0x0000ff00) << 8) | ((fractpart & 0x00ff0000) >> 8) | ((fractpart & 0xff000000) >> 24);
                    }
                    // The fraction is in units of 1/2^32 second. For example, 0x80000000 adds
                    // 0x80000000 * 1000 / 0x100000000 = 500 ms.
                    double milliseconds = ((long)intpart * 1000 + ((long)fractpart * 1000) / 0x100000000L);

                    if (milliseconds > 0)
                    {
                        dbuild = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        dbuild = dbuild.AddMilliseconds(milliseconds);
                        // A network time replaces the local maximum outright, unlike the Later
                        // steps above, which can only move the date forward.
                        tnyt = Datum(dbuild.ToLocalTime());
                    }
                }
                catch { }
                Log += "Päiväys(5)=" + tnyt + "\r\n";

                // The key is uppercased so lowercase hex passes the round-trip check at 800.
                Key = Ini(File, "Aktivointi", "Vahvistustunnus", "").ToUpper();
                Log += "Vahvistustunnus=" + Key + "\r\n";
                String ID2 = "";
                try
                {
                    String s = Key;
                    double rg2 = 0;
                    double m2 = 0;
                    int Sum = 0;
                    byte Num = 0;
                    // The key must be exactly 29 characters. Its characters 24-25 carry the stage,
                    // offset by 32 like Chk at 675. Only 33..47 are accepted, which gives stage
                    // 1..15 after the subtraction.
                    byte ChkStage = s.Length == 29 ? HexToByte(SubString(s, 24, 2)) : (byte)0;
                    if (ChkStage < 33 || ChkStage > 47)
                    {
                        ChkStage = 0;
                        Log += "Virhe=Väärä aktivointiversio\r\n";
                    }
                    else
                        ChkStage -= 32;
                    // An odd stage belongs to the product whose Chk is 1, and an even stage to the
                    // product whose Chk is 2. Since 2 - stage % 2 is 1 for odd and 2 for even, a
                    // mismatch zeroes the stage.
                    if (((Application.ProductName == "belmeLia") && (((2 - (ChkStage % 2)) != 1))) ||
                        ((Application.ProductName == "mMestari") && (((2 - (ChkStage % 2)) != 2))))
                    {
                        ChkStage = 0;
                        Log += "Virhe=Väärä ohjelmistotuote\r\n";
                    }
                    // Characters 26-27 must equal the 2-character hash of the stored serial, so a
                    // key only passes together with its own serial.
                    if (SubString(s, 26, 2) != Hash(Serial, 3571, 357, 1))
                    {
                        ChkStage = 0;
                        Log += "Virhe=Väärä vastinpari\r\n";
                    }
                    for (int i = 1; i < 5; i++)
                    {
                        if (SubString(s, i * 6 - 1, 1) != "-")
                            ChkStage = 0;
                    }
                    // The same group checksum as when building Id is recomputed over all five
                    // groups. The fifth group is the stage and hash digits at 24-27, with its
                    // check digit at 28.
                    for (int i = 1; i < 6; i++)
                    {
                        for (int j = 1; j < 5; j++)
                        {
                            Num = HexToByte(SubString(s, ((i - 1) * 6) + (j - 1), 1));
                            // Each character must round-trip through hex parsing. Because
                            // HexToByte turns bad text into 0, this is what rejects non-hex
                            // characters other than "0".
                            if (SubString(s, ((i - 1) * 6) + (j - 1), 1).ToUpper() != Num.ToString("X"))
                                ChkStage = 0;
                            Sum = Sum + Num + (Num * (j % 2));
                        }
                        Num = (Byte)(Sum % 7);
                        // Sum is cleared only when the check digit matches. After a mismatch the
                        // running sum carries over, but the stage is already zero.
                        if (HexToByte(SubString(s, (i - 1) * 6 + 4, 1)) != Num)
                            ChkStage = 0;
                        else
                            Sum = 0;
                    }
                    // Drops the check digits and dashes, leaving 16 hex characters that are split
                    // into two 8-digit halves for Rsa64.
                    s = SubString(s, 0, 4) + SubString(s, 6, 4) + SubString(s, 12, 4) + SubString(s, 18, 4);

                    if (ChkStage == 1) //ohjelmistotuotteen peruskäyttöoikeus
                    {
                        rg2 = 104649;
                        m2 = 494059;
                    }
                    if (ChkStage == 3) //ohjelmistotuotteen peruskäyttöoikeuden ylläpito
                    {
                        rg2 = 4510027;
                        m2 = 18389083;
                    }
                    if (ChkStage == 5) //ohjelmistotuotteen peruskäyttöoikeus toimialuekäyttäjälle
                    {
                        rg2 = 1121933;
                        m2 = 5535107;
                    }
                    if (ChkStage == 2) //avainlaitteen käyttöoikeus
                    {
                        rg2 = 90175;
                        m2 = 246331;
                    }
                    if (ChkStage == 4) //avainlaitteen käyttöoikeuden ylläpito
                    {
                        rg2 = 18590511;
                        m2 = 40911961;
                    }
                    if (ChkStage == 6) //avainlaitteen käyttöoikeus toimialueen käyttäjälle
                    {
                        rg2 = 249791;
                        m2 = 272123;
                    }

                    if (ChkStage != 0)
                        ID2 = ((Int32)Rsa64(HexToInt(SubString(s, 0, 8)), rg2, m2)).ToString("X4") + ((Int32)Rsa64(HexToInt(SubString(s, 8, 8)), rg2, m2)).ToString("X4");
                    else
                    {
                        Log += "Virhe=Väärä vahvistustunnus\r\n";
                    }
                }
                catch { }
                try
                {
                    // The first hex digit of the serial selects the licence kind: 1/2 basic, 3/4
                    // maintenance, 5/6 domain. Odd and even follow the same product parity as the
                    // stage. A non-hex digit reads as 0 and matches no branch.
                    byte HasKey = HexToByte(SubString(Serial, 0, 1));
                    if (HasKey == 5 || HasKey == 6)
                    {
                        User = Environment.UserDomainName + @"\" + Environment.UserName;
                        Email = Environment.UserDomainName;
                        // On a machine not joined to a domain, the domain name equals the machine
                        // name, and Id5 keeps the hardware fingerprint.
                        if (String.Compare(Email, Environment.MachineName, StringComparison.OrdinalIgnoreCase) != 0)
                            Id5 = (HexToInt(Hash(Email, 2111, 929, 0)) ^ HexToInt(Hash(Serial + Organisation, 2111, 636, 0))).ToString("X8");
                        // This is a default only. A valid result further down overwrites Status.
                        Status = "Käyttöoikeudeton toimialue.";
                        Log += "Toimialue=" + Email + "\r\n";
                    }
                    else
                        if (HasKey == 3 || HasKey == 4)
                    {
                        // The device-key check runs only when the 32-bit library file sits next to
                        // the executable. IntPtr.Size then picks the 32-bit or the 64-bit entry
                        // points.
                        if (System.IO.File.Exists(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\sglw32.dll"))
                        {
                            uint[] Data = new uint[]
                            {
                        0x00000000, //Kirjautumisen avain
				        0x00000000, //Kirjautumisen toinen avain
				        0x00000000, //Salausavain
				        0x00000000, //Salausavain
				        0x00000000, //Salausavain
				        0x00000000, //Salausavain
				        0x00000000, //Salausavain
				        0x00000000, //Salausavain
				        0x00000000, //PROD_ID+SERIAL
				        0x00000000, //PROD_ID+SERIAL
				        0x00000000, //CONFDATA
				        0x00000000  //CONFDATA
                            };
                            // These copies are taken before anything changes Data5 or Data7 in
                            // place. Data6 keeps the value sent to the library so it can be
                            // compared with the locally encoded Data5.
                            UInt32[] Data2 = new uint[] { Data[0], Data[1], Data[2], Data[3], Data[4], Data[5], Data[6], Data[7] };
                            UInt32[] Data3 = new uint[] { Data[8], Data[9], Data[10], Data[11] };
                            UInt32[] Data5 = { (UInt32)HexToInt(Id1), (UInt32)HexToInt(Id4) };
                            UInt32[] Data6 = new uint[] { Data5[0], Data5[1] };
                            UInt32[] Data7 = new uint[2];
                            bool Failed = false;
                            // Failed is true only while every call has returned 0 and every
                            // comparison has matched. Id5 is replaced only if it is still true at
                            // 903.
                            Failed = IntPtr.Size == 4 ? SglAuthentA32(Data2, Data6, Data7) == 0 : SglAuthentA64(Data2, Data6, Data7) == 0;
                            // The library's answer in Data6 must equal the local encoding of the
                            // same input, and then the library's own random value is encoded and
                            // returned through SglAuthentB.
                            SglEncode(Data5, Data3);
                            Failed = Failed && ((Data5[0] == Data6[0]) && (Data5[1] == Data6[1]));
                            SglEncode(Data7, Data3);
                            Failed = Failed && (IntPtr.Size == 4 ? SglAuthentB32(Data7) == 0 : SglAuthentB64(Data7) == 0);
                            // The product number is 1 for HasKey 3 and 2 for HasKey 4.
                            UInt32[] Data8 = new uint[] { (uint)(2 - (HasKey % 2)) };
                            UInt32[] Data9 = new uint[1];
                            Failed = Failed && (IntPtr.Size == 4 ? SglReadSerialNumber32(Data8[0], Data9) == 0 : SglReadSerialNumber64(Data8[0], Data9) == 0);
                            Data5[0] = (uint)HexToInt(Id2);
                            Data5[1] = (uint)HexToInt(Id3);
                            // Data6 keeps a plain copy because SglCryptLock replaces Data5 with
                            // its encrypted form. The copy is then encoded locally and the two are
                            // compared at 903.
                            Data6[0] = Data5[0];
                            Data6[1] = Data5[1];
                            Failed = Failed && (IntPtr.Size == 4 ? SglCryptLock32(Data8[0], 0, 0, 1, Data5) == 0 : SglCryptLock64(Data8[0], 0, 0, 1, Data5) == 0);
                            SglEncode(Data6, new uint[] { 0x00000000, 0x00000000, 0x00000000, 0x00000000 });
                            if (Failed && (Data6[0] == Data5[0]) && (Data6[1] == Data5[1]))
                            {
                                Id5 = Data9[0].ToString("X8");
                                Status = "Avainlaite edellyttää aktivointia.";
                            }
                            Log += "Avainlaite=" + Id5 + "\r\n";
                        }
                    }
                }
                catch { }
                // Folding in Id5 ties the decoded value to this installation's fingerprint, or to
                // the domain or device-key value that replaced it above.
                if (ID2 != "" && Id5 != "")
                    ID2 = (HexToInt(Id5) ^ HexToInt(ID2)).ToString("X8");

                Int32 y = 0, v = 0, k = 0, d = 0;
                // Layout of the decoded value: characters 0-1 are a hex year offset added to 2020,
                // character 2 is the month, characters 3-4 are the day, character 5 must be 1, and
                // characters 6-7 must equal the 2-character hash of characters 0-5. When ID2 is
                // empty, the test at 920 keeps y at 0.
                v = HexToInt(SubString(ID2, 0, 2)) + 2020;
                k = HexToInt(SubString(ID2, 2, 1));
                d = HexToInt(SubString(ID2, 3, 2));
                if (ID2 != "")
                    if ((v > 2019) &&
                      (k > 0 && k < 13) &&
                      (d > 0 && d < 32) &&
                      HexToInt(SubString(ID2, 5, 1)) == 1 &&
                      SubString(ID2, 6, 2) == Hash(SubString(ID2, 0, 6), 1411, 72, 1))
                        y = (v * 10000) + (k * 100) + d;
                    else
                    {
                        Log += "Virhe=Väärä vahvistuspari\r\n";
                    }
                Log += "Päättyy=" + y + "\r\n";

                if (y > 0)
                {
                    Byte HasKey = HexToByte(SubString(Serial, 0, 1));
                    if (((Application.ProductName == "belmeLia") && (((2 - (HasKey % 2)) != 1))) ||
                        ((Application.ProductName == "mMestari") && (((2 - (HasKey % 2)) != 2))))
                        HasKey = 0;
                    if (HasKey == 1)
                        Valid = tnyt <= y;
                    // Stages 3 and 4 compare the build date, not today, so any build made before
                    // the end date keeps running after it passes.
                    if (HasKey == 3)
                        Valid = tbuild <= y;
                    if (HasKey == 5)
                        Valid = tnyt <= y;
                    if (HasKey == 2)
                        Valid = tnyt <= y;
                    if (HasKey == 4)
                        Valid = tbuild <= y;
                    if (HasKey == 6)
                        Valid = tnyt <= y;
                    if (Valid)
                    {
                        if (HasKey == 3 || HasKey == 4)
                            Status = "Ylläpito ";
                        else
                            Status = "Käyttöoikeus ";
                        // Valid can be true while today is past the end date, through the
                        // build-date rule, so both wordings are needed.
                        if (tnyt <= y)
                            Status = Status + "päättyy ";
                        else
                            Status = Status + "päättynyt ";
                        Status = Status + d + "." + k + "." + v + ".";
                    }
                }

                // This overrides any status set above. Valid keeps the value computed above.
                if (Id == "")
                    Status = "Asennus vahingoittunut.";
                Log += "Tila=" + Status + "\r\n";
            }
            catch (Exception e)
            {
                Valid = false;
                Serial = "";
                User = "";
                Organisation = "";
                Status = "Asennus vahingoittunut.";
                Log += "Virhe=" + e.Message + "\r\n (" + e.StackTrace + ")\r\n";
            }
        }

        /// <summary>
        /// Päivittää aktivointitietoja.
        /// </summary>
        /// <param name="Serial"></param>
        /// <param name="User"></param>
        /// <param name="Organisation"></param>
        /// <param name="Email"></param>
        /// <param name="Key"></param>
        public static void Update(String Serial, String User, String Organisation, String Email, String Key)
        {
            try
            {
                // Runs first so that File and Id exist before writing. Inside this method, Serial,
                // User, Organisation, Email and Key refer to the parameters, not the properties.
                Evaluate();
                WritePrivateProfileStringA("Aktivointi", "Sarjanumero", Serial, File);
                WritePrivateProfileStringA("Aktivointi", "Henkilö", User, File);
                WritePrivateProfileStringA("Aktivointi", "Organisaatio", Organisation, File);
                WritePrivateProfileStringA("Aktivointi", "Sähköposti", Email, File);
                WritePrivateProfileStringA("Aktivointi", "Asennustunnus", Id, File);
                WritePrivateProfileStringA("Aktivointi", "Vahvistustunnus", Key, File);
                System.Threading.Thread.Sleep(500); //anna kirjoittaa ennen uudelleen lukua
                // Reading again updates the properties and Valid from the newly written file.
                Evaluate();
            }
            catch { }
        }

        #endregion
    }
}
