#!/usr/bin/env python3
"""Stand-in for the ERP database (SQL Server can't run here): a small TDS server on 127.0.0.1:14330.

It answers the program's own System.Data.SqlClient without encryption. An RPC call of a stored
procedure runs the SQL statement(s) kept in table proc_sql for the call's @type over sample tables
in an in-memory sqlite3 database, loaded fresh from seed.sql at each start; sp_executesql and plain
batches run their text. Every result column goes back as nvarchar; any failure as a SQL error.
"""
import os, socketserver, sqlite3, struct, sys, threading

PACKET = 4096
db = sqlite3.connect(":memory:", check_same_thread=False)
db.executescript(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "seed.sql"), encoding="utf-8").read())
lock = threading.Lock()


def us_varchar(text):
    data = text.encode("utf-16-le")
    return struct.pack("<H", len(text)) + data


def b_varchar(text):
    return struct.pack("<B", len(text)) + text.encode("utf-16-le")


def done(token, status, count=0, curcmd=0xC1):
    return struct.pack("<BHHQ", token, status, curcmd, count)


def env_change(kind, new, old):
    body = struct.pack("<B", kind) + new + old
    return struct.pack("<BH", 0xE3, len(body)) + body


def error(message):
    body = struct.pack("<iBB", 50000, 1, 16) + us_varchar(message) + b_varchar("erpdb") + b_varchar("") + struct.pack("<i", 1)
    return struct.pack("<BH", 0xAA, len(body)) + body


class Reader:
    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, n):
        part = self.data[self.pos:self.pos + n]
        self.pos += n
        return part

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def value(self):
        """Reads one parameter's TYPE_INFO and value."""
        t = self.unpack("<B")
        fixed = {0x30: "<B", 0x32: "<B", 0x34: "<h", 0x38: "<i", 0x7F: "<q", 0x3B: "<f", 0x3E: "<d"}
        if t in fixed:
            return self.unpack(fixed[t])
        if t == 0x1F:
            return None
        if t in (0x26, 0x68, 0x6D, 0x6F, 0x24, 0x6E):  # INTN BITN FLTN DATETIMN GUID MONEYN
            self.take(1)
            data = self.take(self.unpack("<B"))
            if not data:
                return None
            if t == 0x6D:
                return struct.unpack("<f" if len(data) == 4 else "<d", data)[0]
            if t == 0x6F:
                return self.datetime(data)
            if t == 0x24:
                return data.hex()
            return int.from_bytes(data, "little", signed=t != 0x68) / (10000 if t == 0x6E else 1)
        if t in (0x6A, 0x6C):  # DECIMALN NUMERICN
            _, _, scale = struct.unpack("<BBB", self.take(3))
            data = self.take(self.unpack("<B"))
            if not data:
                return None
            number = int.from_bytes(data[1:], "little") / 10 ** scale
            return number if data[0] else -number
        if t in (0x28, 0x29, 0x2A, 0x2B):  # DATEN TIMEN DATETIME2N DATETIMEOFFSETN
            if t != 0x28:
                self.take(1)
            return self.take(self.unpack("<B")).hex() or None
        if t in (0xE7, 0xEF, 0xA7, 0xAF, 0xA5, 0xAD):  # (N)(VAR)CHAR, (VAR)BINARY
            size = self.unpack("<H")
            if t not in (0xA5, 0xAD):
                self.take(5)
            if size == 0xFFFF:
                data = self.plp()
            else:
                length = self.unpack("<H")
                data = None if length == 0xFFFF else self.take(length)
            if data is None or t in (0xA5, 0xAD):
                return data
            return data.decode("utf-16-le" if t in (0xE7, 0xEF) else "latin-1")
        if t in (0x63, 0x23):  # NTEXT TEXT
            self.take(4 + 5)
            if not self.unpack("<B"):
                return None
            self.take(24)
            return self.take(self.unpack("<i")).decode("utf-16-le" if t == 0x63 else "latin-1")
        raise ValueError("unsupported parameter type 0x%02X" % t)

    def plp(self):
        if self.unpack("<Q") == 0xFFFFFFFFFFFFFFFF:
            return None
        parts = []
        while True:
            length = self.unpack("<I")
            if not length:
                return b"".join(parts)
            parts.append(self.take(length))

    @staticmethod
    def datetime(data):
        import datetime
        days, ticks = struct.unpack("<ii", data)
        moment = datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, milliseconds=ticks * 10 / 3)
        return moment.strftime("%Y-%m-%d %H:%M:%S")


def run(statements, params, in_proc):
    """Runs the statements; returns the result tokens of the last one that gave rows."""
    out, count, rows, names = b"", 0, None, None
    with lock:
        try:
            for statement in [s for s in statements.split(";") if s.strip()]:
                cursor = db.execute(statement, params)
                if cursor.description:
                    names, rows = [d[0] for d in cursor.description], cursor.fetchall()
                elif cursor.rowcount > 0:
                    count += cursor.rowcount
            db.commit()
        except Exception as ex:
            db.rollback()
            raise ValueError(str(ex))
    token = 0xFF if in_proc else 0xFD
    if names is not None:
        out += struct.pack("<BH", 0x81, len(names))
        for name in names:
            out += struct.pack("<IHBH", 0, 1, 0xE7, 8000) + bytes([9, 4, 0xD0, 0, 0x34]) + b_varchar(name)
        for row in rows:
            out += b"\xD1"
            for value in row:
                text = None if value is None else str(value).encode("utf-16-le")
                out += b"\xFF\xFF" if text is None else struct.pack("<H", len(text)) + text
        return out + done(token, 0x10, len(rows))
    return out + done(token, 0x10, count, 0xC3)


def rpc(data):
    r = Reader(data)
    r.take(r.unpack("<I") - 4)  # ALL_HEADERS
    length = r.unpack("<H")
    proc = "sp_executesql" if length == 0xFFFF and r.unpack("<H") == 10 else r.take(length * 2).decode("utf-16-le")
    r.take(2)
    args = []
    while r.pos < len(data):
        name = r.take(r.unpack("<B") * 2).decode("utf-16-le")
        r.take(1)
        args.append((name.lstrip("@"), r.value()))
    if proc.lower() == "sp_executesql":
        text = args[0][1]
        params = dict(args[2:])
    else:
        params = dict(args)
        with lock:
            found = db.execute("SELECT body FROM proc_sql WHERE proc = ? AND type = ?", (proc, params.get("type"))).fetchone()
        if not found:
            raise ValueError("未知的过程或类型：%s %s" % (proc, params.get("type")))
        text = found[0]
    return run(text, params, True) + struct.pack("<Bi", 0x79, 0) + done(0xFE, 0, 0, 0)


class Handler(socketserver.BaseRequestHandler):
    def read_message(self):
        data, kind = b"", None
        while True:
            header = self.recv(8)
            if not header:
                return None, None
            kind, status, length = struct.unpack(">BBH", header[:4])
            data += self.recv(length - 8)
            if status & 1:
                return kind, data

    def recv(self, n):
        data = b""
        while len(data) < n:
            part = self.request.recv(n - len(data))
            if not part:
                return b""
            data += part
        return data

    def send(self, data):
        step = PACKET - 8
        chunks = [data[i:i + step] for i in range(0, len(data), step)] or [b""]
        for i, chunk in enumerate(chunks):
            last = i == len(chunks) - 1
            self.request.sendall(struct.pack(">BBHHBB", 4, 1 if last else 0, len(chunk) + 8, 0, i % 256, 0) + chunk)

    def handle(self):
        while True:
            kind, data = self.read_message()
            if kind is None:
                return
            if kind == 0x12:  # PRELOGIN: version, encryption not supported, instance, thread id, MARS off
                options = [(0, bytes([15, 0, 7, 0xD0, 0, 0])), (1, b"\x02"), (2, b"\x00"), (3, b""), (4, b"\x00")]
                offset, head, body = 5 * len(options) + 1, b"", b""
                for token, value in options:
                    head += struct.pack(">BHH", token, offset + len(body), len(value))
                    body += value
                self.send(head + b"\xFF" + body)
            elif kind == 0x10:  # LOGIN7: any user is let in
                ack = struct.pack("<B", 1) + bytes([0x74, 0, 0, 4]) + b_varchar("erpdb") + bytes([15, 0, 0, 0])
                self.send(env_change(1, b_varchar("ERP"), b_varchar("master"))
                          + env_change(7, bytes([5, 9, 4, 0xD0, 0, 0x34]), b"\x00")
                          + env_change(4, b_varchar(str(PACKET)), b_varchar(str(PACKET)))
                          + struct.pack("<BH", 0xAD, len(ack)) + ack + done(0xFD, 0, 0, 0))
            elif kind in (0x03, 0x01):
                try:
                    if kind == 0x03:
                        reply = rpc(data)
                    else:
                        r = Reader(data)
                        r.take(r.unpack("<I") - 4)
                        reply = run(data[r.pos:].decode("utf-16-le"), {}, False)
                except Exception as ex:
                    reply = error(str(ex)) + done(0xFE if kind == 0x03 else 0xFD, 0x02, 0, 0)
                self.send(reply)
            elif kind == 0x06:  # attention
                self.send(done(0xFD, 0x20, 0, 0))


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 14330
    Server(("127.0.0.1", port), Handler).serve_forever()
