#!/usr/bin/env python3
"""Builds TS.archive, the definitions archive that cScanEngine.ExtractDatabase unpacks from the
program folder into the database folder (CUtils.GetDatabasePath).

The archive is a ZIP holding one SQLite database, Spyware.sdb (EnumUtils.DBFileNameValueOf), with:
  SpywareDetails (SpywareId, Threat_Level, Category, SpywareName, Deleted)
      read by cScanEngine.InitializeSpywareDetails.
  VersionDetails (Version, Date)
      read by cUpdator.GetDatabaseVersionDetails.
  One table per definition type, named after cEnums.eDbType, read by cLoadDatabase.LoadData:
      Md5, FilePaths, Folders, FileSignature, DigSign, SetupSign
          (uiID = SpywareId, ulCRC64 = the checksums packed 8 bytes each, little-endian)
      Cookies, Registry, FilePathFIX, StrSetupSign
          (uiID = SpywareId, sValue = the strings joined with ",", each in the form
           CUtils.EncryptString stores it: every UTF-16 code unit complemented)
  This is the layout cUpdateInstall.CreateTableInCompDB creates and fills, with ulCRC64 declared
  BLOB: System.Data.SQLite reads a blob out of a column declared BIGINT as a number.

The definitions are harmless test threats, one of each kind the engine looks for:
  1 Md5       the file that test_file_md5() returns: a minimal 32-bit PE file (one code section
              holding a single RET) followed by an overlay that starts with the setup string
              "SECURITYTESTSETUP" (the StrSetupSign entry). ScanDll treats it as an installer, takes
              its MD5 and folds it with CRC-64 (ScanDll.Crc64); that value is the entry. The
              CRC-64 of the overlay's first 256 bytes is the SetupSign entry.
  2 FilePaths the file security-test-threats/filepath-threat.txt in the temp folder
              (Path.GetTempPath(), /tmp/ by default): the CRC-64 of the lower-cased path's bytes
              after cFileCacheManager.ValidateFilePath has put %TEMP%\ for the temp folder, as
              cScanEngine.IsFileFound computes it; under Mono that is
              "%TEMP%\security-test-threats/filepath-threat.txt". The Windows form (backslashes)
              and the untouched "/tmp/security-test-threats/filepath-threat.txt" are keys too.
  3 Registry  the key HKEY_CURRENT_USER\\securitytestthreat (entry "hkey_current_user\\securitytestthreat").
  4 Cookies   a cookie file named "user.securitytest[1]" in the browser's cookie folder (key
              "securitytest"). Mono has no cookie folder, so only Windows finds it.

Usage: build_ts_archive.py OUTPUT_DIR [--test-files DIR]
  writes OUTPUT_DIR/TS.archive; with --test-files also writes the MD5 test file to DIR.
The output depends only on this script, so every run gives the same bytes.
"""
import argparse
import hashlib
import io
import os
import sqlite3
import struct
import sys
import tempfile
import zipfile

SETUP_STRING = "SECURITYTESTSETUP"
FILEPATH_THREAT_KEYS = [
    "%TEMP%\\security-test-threats/filepath-threat.txt",
    "%TEMP%\\security-test-threats\\filepath-threat.txt",
    "/tmp/security-test-threats/filepath-threat.txt",
]
REGISTRY_THREAT = "hkey_current_user\\securitytestthreat"
COOKIE_THREAT = "securitytest"
DATABASE_VERSION = 1
DATABASE_DATE = "2024-01-01"

SPYWARE = [
    # SpywareId, Threat_Level (cEnums.eThreatLevel: 2 = High), Category, SpywareName
    (1, 2, 1, "Test.SecurityTest.Md5File"),
    (2, 2, 1, "Test.SecurityTest.FilePath"),
    (3, 2, 2, "Test.SecurityTest.RegistryKey"),
    (4, 4, 3, "Test.SecurityTest.Cookie"),
]


def crc64(data, crc=0):
    """CRC-64, ECMA-182 polynomial, MSB first, no reflection or final xor (ScanDll.Crc64)."""
    for byte in data:
        crc ^= byte << 56
        for _ in range(8):
            crc = ((crc << 1) ^ 0x42F0E1EBA9EA3693) if crc & (1 << 63) else (crc << 1)
            crc &= 0xFFFFFFFFFFFFFFFF
    return crc


def encrypt_string(text):
    """CUtils.EncryptString: every UTF-16 code unit complemented."""
    return "".join(chr(~ord(c) & 0xFFFF) for c in text)


def test_file_md5():
    """The MD5 test file: DOS header, PE header, one section, then the setup overlay."""
    dos = bytearray(64)
    dos[0:2] = b"MZ"
    struct.pack_into("<I", dos, 0x3C, 0x40)
    file_header = struct.pack("<HHIIIHH", 0x14C, 1, 0, 0, 0, 224, 0x0102)
    optional = bytearray(224)
    struct.pack_into("<H", optional, 0, 0x10B)             # PE32
    struct.pack_into("<I", optional, 16, 0x1000)           # AddressOfEntryPoint
    struct.pack_into("<I", optional, 28, 0x400000)         # ImageBase
    struct.pack_into("<II", optional, 32, 0x1000, 0x200)   # Section and file alignment
    struct.pack_into("<I", optional, 92, 16)               # NumberOfRvaAndSizes
    section = struct.pack("<8sIIIIIIHHI", b".text", 0x200, 0x1000, 0x200, 0x200, 0, 0, 0, 0, 0x60000020)
    headers = bytes(dos) + b"PE\0\0" + file_header + bytes(optional) + section
    code = b"\xC3" + bytes(0x1FF)
    overlay = (SETUP_STRING + " - test file of the Security definitions, not a program.").encode("ascii")
    return headers + bytes(0x200 - len(headers)) + code + overlay


def pack_checksums(values):
    return b"".join(struct.pack("<Q", v) for v in values)


def pack_strings(values):
    return ",".join(encrypt_string(v) for v in values)


def build_database(path):
    md5_key = crc64(hashlib.md5(test_file_md5()).digest())
    path_keys = [crc64(p.encode("utf-8")) for p in FILEPATH_THREAT_KEYS]
    setup_key = crc64(test_file_md5()[0x400:0x400 + 256])
    checksum_tables = {
        "Md5": {1: [md5_key]},
        "FilePaths": {2: path_keys},
        "Folders": {},
        "FileSignature": {},
        "DigSign": {},
        "SetupSign": {0: [setup_key]},  # row 0: the one list of setup overlay checksums
    }
    string_tables = {
        "Cookies": {4: [COOKIE_THREAT]},
        "Registry": {3: [REGISTRY_THREAT]},
        "FilePathFIX": {},
        "StrSetupSign": {0: [SETUP_STRING]},  # row 0: the one list of setup strings
    }
    db = sqlite3.connect(path)
    db.execute("CREATE TABLE SpywareDetails (SpywareId INTEGER PRIMARY KEY, Threat_Level INTEGER, "
               "Category INTEGER, SpywareName TEXT, Deleted INTEGER DEFAULT 0)")
    db.executemany("INSERT INTO SpywareDetails (SpywareId, Threat_Level, Category, SpywareName, Deleted) "
                   "VALUES (?, ?, ?, ?, 0)", SPYWARE)
    db.execute("CREATE TABLE VersionDetails (Version INTEGER, Date TEXT)")
    db.execute("INSERT INTO VersionDetails (Version, Date) VALUES (?, ?)", (DATABASE_VERSION, DATABASE_DATE))
    for name, rows in checksum_tables.items():
        db.execute("CREATE TABLE %s (uiID integer NOT NULL, ulCRC64 BLOB NOT NULL, "
                   "CONSTRAINT %s_pk PRIMARY KEY (uiID))" % (name, name))
        db.executemany("INSERT INTO %s (uiID, ulCRC64) VALUES (?, ?)" % name,
                       [(k, pack_checksums(v)) for k, v in rows.items()])
    for name, rows in string_tables.items():
        db.execute("CREATE TABLE %s (uiID integer NOT NULL, sValue VARCHAR NOT NULL, "
                   "CONSTRAINT %s_pk PRIMARY KEY (uiID))" % (name, name))
        db.executemany("INSERT INTO %s (uiID, sValue) VALUES (?, ?)" % name,
                       [(k, pack_strings(v)) for k, v in rows.items()])
    db.commit()
    db.execute("VACUUM")
    db.close()


def main():
    parser = argparse.ArgumentParser(description="Builds the definitions archive TS.archive.")
    parser.add_argument("output_dir")
    parser.add_argument("--test-files")
    args = parser.parse_args()
    os.makedirs(args.output_dir, exist_ok=True)
    with tempfile.TemporaryDirectory() as work:
        db_path = os.path.join(work, "Spyware.sdb")
        build_database(db_path)
        with open(db_path, "rb") as f:
            data = f.read()
    buffer = io.BytesIO()
    with zipfile.ZipFile(buffer, "w", zipfile.ZIP_DEFLATED) as archive:
        entry = zipfile.ZipInfo("Spyware.sdb", date_time=(2024, 1, 1, 0, 0, 0))
        entry.compress_type = zipfile.ZIP_DEFLATED
        archive.writestr(entry, data)
    with open(os.path.join(args.output_dir, "TS.archive"), "wb") as f:
        f.write(buffer.getvalue())
    if args.test_files:
        os.makedirs(args.test_files, exist_ok=True)
        with open(os.path.join(args.test_files, "securitytest-md5.bin"), "wb") as f:
            f.write(test_file_md5())
    return 0


if __name__ == "__main__":
    sys.exit(main())
