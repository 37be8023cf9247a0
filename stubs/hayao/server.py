#!/usr/bin/env python3
"""Stand-in for the group platform (哈药集团): an HTTP server on 127.0.0.1:18082, JSON in and out.

POST /api/login gives a token for its one account; with that token (Authorization: Bearer):
GET /api/self, /api/companies/count, /api/companies?page=&size= (its 250 partners), and
POST /api/ruku and /api/chuku take in and out bills, refusing one without codes.
Answers are {"success", "msg", "data"}. GET /received lists the bills it took.
"""
import json, os, sys, threading, uuid
from http.server import ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

sys.path.insert(0, os.path.dirname(os.path.dirname(os.path.abspath(__file__))))
from jsonhttp import JsonHandler

ACCOUNT = {"userName": "hayao", "password": "hayao123", "phoneSn": "PC0001"}
SELF = {"corpCode": "HY0001", "corpId": 1001, "corpName": "哈尔滨龙江医药有限公司", "corpType": "经营企业",
        "userDisplayName": "张三", "userId": "U001", "userName": "hayao"}
COMPANIES = [{"corpId": 2000 + i, "corpCode": "HY%04d" % (100 + i), "corpName": "往来企业%d" % i, "corpType": "医疗机构"}
             for i in range(1, 251)]
tokens, received, lock = set(), [], threading.Lock()


def handle(method, url, body, auth):
    path = urlparse(url).path
    if path == "/api/login":
        if {k: body.get(k) for k in ACCOUNT} != ACCOUNT:
            return False, "用户名或密码错误", None
        token = uuid.uuid4().hex
        with lock:
            tokens.add(token)
        return True, "", {"token": token}
    if auth[len("Bearer "):] not in tokens:
        return False, "未登录", None
    if path == "/api/self":
        return True, "", SELF
    if path == "/api/companies/count":
        return True, "", len(COMPANIES)
    if path == "/api/companies":
        query = parse_qs(urlparse(url).query)
        page, size = int(query["page"][0]), int(query["size"][0])
        return True, "", COMPANIES[(page - 1) * size:page * size]
    if method == "POST" and path in ("/api/ruku", "/api/chuku"):
        number = body.get("IN_NO") or body.get("INVNO")
        if not body.get("CURCODE"):
            return False, "单据%s没有监管码" % number, None
        with lock:
            received.append(body)
        return True, "", None
    return False, "未知的接口：%s" % path, None


class Handler(JsonHandler):
    def answer(self, method):
        if self.path == "/received":
            with lock:
                body = list(received)
        else:
            try:
                length = int(self.headers.get("Content-Length", 0))
                data = json.loads(self.rfile.read(length).decode("utf-8")) if length else {}
                ok, msg, result = handle(method, self.path, data, self.headers.get("Authorization", ""))
            except Exception as ex:
                ok, msg, result = False, "请求错误：%s" % ex, None
            body = {"success": ok, "msg": msg, "data": result}
        self.reply(body)

    def do_GET(self):
        self.answer("GET")

    def do_POST(self):
        self.answer("POST")


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 18082), Handler).serve_forever()
