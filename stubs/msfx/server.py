#!/usr/bin/env python3
"""Stand-in for the traceability platform (码上放心): an HTTP server on 127.0.0.1:18081.

POST /router/rest takes form fields, checks the app key and the md5 signature against its own
enterprise list, and answers {"success", "msg", "data"}. msfx.ent.search finds a partner by name;
msfx.bill.upload unzips the bill's codes file, reads its XML and refuses codes it holds as not
activated. GET /received lists the bills it took.
"""
import base64, hashlib, io, os, sys, threading, zipfile
import xml.etree.ElementTree as ET
from http.server import ThreadingHTTPServer
from urllib.parse import parse_qsl

sys.path.insert(0, os.path.dirname(os.path.dirname(os.path.abspath(__file__))))
from jsonhttp import JsonHandler

SECRETS = {"appkey001": "secret001", "appkey002": "secret002"}
ENTERPRISES = {  # name -> (ent_id, ref_ent_id)
    "哈尔滨人民医院": ("ENT101", "REF101"),
    "齐齐哈尔康复药店": ("ENT102", "REF102"),
    "佳木斯医药公司": ("ENT104", "REF104"),
    "大庆中心医院": ("ENT111", "REF111"),
}
NOT_ACTIVATED = {"83000000000000000032", "83000000000000000033"}
received, lock = [], threading.Lock()


def handle(form):
    secret = SECRETS.get(form.get("app_key"))
    if secret is None:
        return False, "无效的app_key", None
    text = secret + "".join(k + v for k, v in sorted(form.items()) if k != "sign") + secret
    if hashlib.md5(text.encode("utf-8")).hexdigest().upper() != form.get("sign"):
        return False, "签名错误", None
    method = form.get("method")
    if method == "msfx.ent.search":
        found = ENTERPRISES.get(form.get("ent_name", ""))
        if not found:
            return False, "未找到企业：" + form.get("ent_name", ""), None
        return True, "", {"ent_id": found[0], "ref_ent_id": found[1]}
    if method == "msfx.bill.upload":
        with zipfile.ZipFile(io.BytesIO(base64.b64decode(form.get("FileContent", "")))) as archive:
            root = ET.fromstring(archive.read(form.get("UploadFileName", "")))
        codes = [d.get("Code") for d in root.iter("Data")]
        bad = [c for c in codes if c in NOT_ACTIVATED]
        if bad:
            return False, "单据%s存在未激活的码：%s" % (form.get("BillCode"), ",".join(bad)), None
        bill = {k: v for k, v in form.items() if k not in ("FileContent", "sign")}
        bill["codes"] = codes
        with lock:
            received.append(bill)
        return True, "", {}
    return False, "未知的方法：%s" % method, None


class Handler(JsonHandler):
    def do_GET(self):
        with lock:
            self.reply(received)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        try:
            ok, msg, data = handle(dict(parse_qsl(body, keep_blank_values=True)))
        except Exception as ex:
            ok, msg, data = False, "请求错误：%s" % ex, None
        self.reply({"success": ok, "msg": msg, "data": data})


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 18081), Handler).serve_forever()
